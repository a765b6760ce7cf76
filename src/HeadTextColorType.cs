/// <summary>
/// Six kinds of head text, numbered 0 to 5 in order.
/// </summary>
public enum HeadTextColorType
{
    AddHp,
    AdMp,
    DecHp,
    DecHpCrit,
    SkillDecHp,
    Miss,
}

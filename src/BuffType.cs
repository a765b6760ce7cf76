/// <summary>
/// Six named buff kinds, numbered from zero in declaration order.
/// </summary>
public enum BuffType
{
    Drop,
    Fire,
    Ice,
    Repel,
    RebelResist,
    Squash,
}

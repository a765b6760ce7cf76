/// <summary>
/// Logic steps for GameManager.RequestChangeLogic, which acts only on Logic_Main.
/// </summary>
public enum eLogicStep
{
    Logic_Main,
}

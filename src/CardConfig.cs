/// <summary>
/// Plain data for one card: id, the card type that CardManager uses to pick the card class, display
/// name, cost, value, power and icon resource name.
/// </summary>
public class CardConfig
{
    public int ID;
    public int CardType;
    public string Name;
    public int Cost;
    public float Value;
    public float Power;
    public string IconName;
    //构造
    public CardConfig(int id, int cardType, string name, int cost, float value,float power, string iconName)
    {
        ID = id;
        CardType = cardType;
        Name = name;
        Cost = cost;
        Value = value;
        Power = power;
        IconName = iconName;
    }
}

/// <summary>
/// The power-ups a card cell or the power-up bar can hold; None when there is nothing.
/// </summary>
public enum PowerUp
{
    None,
    SingleDaub,
    DoubleXp,
    CoinBoost,
    TreasureChest,
    DoubleDaub,
    InstantBingo,
    Key
}

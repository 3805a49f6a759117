using System;

/// <summary>
/// One shop product as set in the inspector: what it gives (type and amount), what it costs
/// (priceingAmount of transactionItemType) and, for gem packs, the store's product id.
/// </summary>
[Serializable]
public struct ProductInfo
{
    public string type;
    public int amount;
    public float priceingAmount;
    public string transactionItemType;
    public string SKU4IAP;
}

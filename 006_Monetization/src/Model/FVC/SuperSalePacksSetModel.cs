namespace Monetization.Model.FVC
{
    /// <summary>
    /// The super sale's set of packs with its regular and its discounted price.
    /// </summary>
    public class SuperSalePacksSetModel
    {
        public SuperSalePacksSetModel(SuperSalePacksSet superSalePacksSet, decimal price, decimal discountPrice)
        {
            SuperSalePacksSet = superSalePacksSet;
            Price = price;
            DiscountPrice = discountPrice;
        }

        public SuperSalePacksSet SuperSalePacksSet { get; }
        public decimal Price { get; }
        public decimal DiscountPrice { get; }
    }
}

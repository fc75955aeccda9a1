using Monetization.Payments;

namespace Monetization.Model.FVC
{
    /// <summary>
    /// The packs the super sale sells together.
    /// </summary>
    public class SuperSalePacksSet
    {
        public SuperSalePacksSet(params PackType[] packs)
        {
            Packs = packs;
        }

        public PackType[] Packs { get; }
    }
}

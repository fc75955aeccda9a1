/*
 * Adapts a caller-supplied predicate to IBusinessFeature; the class holds no decision logic of its
 * own.
 */
using System;
using Common.Features;

namespace Monetization.Services.Giraffe
{
    public class FvcGiraffeDisplayCondition : IBusinessFeature
    {
        private readonly Func<bool> _conditionsForDisplayGiraffe;

        public FvcGiraffeDisplayCondition(Func<bool> conditionsForDisplayGiraffe)
        {
            _conditionsForDisplayGiraffe = conditionsForDisplayGiraffe;
        }

        public bool IsApplicable()
        {
            // Re-evaluated on every call; a null delegate fails here rather than at construction.
            return _conditionsForDisplayGiraffe.Invoke();
        }
    }
}

/*
 * Exposes a caller-supplied predicate as IBusinessFeature, the same shape as
 * FvcGiraffeDisplayCondition, with no logic of its own.
 */
using System;
using Common.Features;

namespace Monetization.Services.Giraffe
{
    public class FvdGiraffeDisplayCondition : IBusinessFeature
    {
        private readonly Func<bool> _conditionsForDisplayGiraffe;

        public FvdGiraffeDisplayCondition(Func<bool> conditionsForDisplayGiraffe)
        {
            _conditionsForDisplayGiraffe = conditionsForDisplayGiraffe;
        }

        public bool IsApplicable()
        {
            // The delegate runs on each call, so the result can change between calls.
            return _conditionsForDisplayGiraffe.Invoke();
        }
    }
}

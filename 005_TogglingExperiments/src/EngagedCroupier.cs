using System;
using System.Collections.Generic;
using System.Linq;

namespace Toggling.Experiments
{
    /// <summary>
    /// Picks one item with a probability proportional to its weight. An item without a weight
    /// never wins. IRandom.Next(min, max) is read as System.Random reads it: max is excluded.
    /// </summary>
    public class EngagedCroupier<T> : ICroupier<T>
    {
        private readonly IDictionary<T, int> _weights;
        private readonly IRandom _random;

        public EngagedCroupier(IDictionary<T, int> weights, IRandom random)
        {
            _weights = weights;
            _random = random;
        }

        public T RollTheDice(List<T> items)
        {
            var total = items.Sum(item => GetWeight(item));
            if (total <= 0)
            {
                throw new InvalidOperationException("None of the items has a positive weight");
            }

            var roll = _random.Next(0, total);
            foreach (var item in items)
            {
                roll -= GetWeight(item);
                if (roll < 0)
                {
                    return item;
                }
            }

            throw new InvalidOperationException($"The roll is out of the range 0..{total - 1}");
        }

        private int GetWeight(T item)
        {
            return _weights.TryGetValue(item, out var weight) && weight > 0 ? weight : 0;
        }
    }
}

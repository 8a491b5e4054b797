using UnityEngine;
using System;

/// <summary>
/// Контроллер вероятности. Возвращает индекс случайного бонуса с учётом вероятности (процента)
/// </summary>
public class ProbabilityController
{
    public static Int32 ChoiceRandom(BonusItem[] items)
    {
        // Sorts the caller's array in place, descending, so the returned index points into that
        // sorted order.
        Array.Sort(items, (x, y) => -x.CompareTo(y));

        float[] percenties = new float[items.Length];

        for (int i = 0; i < items.Length; i++)
        {
            percenties[i] = items[i].Percent;
        }
        int roll = GetRandom(percenties);

        return roll;
    }
    /// <summary>
    /// Нужен массив вероятностей. Чем выше вероятность, тем чаще будет выдано данный индекс.
    /// Сумма всех должна быть меньше или равна 1
    /// </summary>
    public static int GetRandom(float[] probability)
    {
        float overall = 0;

        for (int i = 0; i < probability.Length; i++)
        {
            overall += probability[i];
        }

        if (overall > 1)
        {
            throw new Exception("Overall probability is greater than 1");
        }

        // Scaling by the total makes chances relative: 0.2 and 0.3 give 40% and 60%.
        float random = UnityEngine.Random.value * overall;

        for (int i = 0; i < probability.Length; i++)
        {
            if (random <= probability[i])
            {
                return i;
            }

            random -= probability[i];
        }

        // Catches float rounding leftovers past the last chance; an empty array returns -1.
        return probability.Length - 1;
    }
}

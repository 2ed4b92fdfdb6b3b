/*
 * Shuffles an array in place, swapping each slot with a random later-or-same slot, and returns
 * that array.
 */
using System;

public class Tools  {

    //SHUFFLE¬¬
    public static T[] Shuffle<T>(T[] array, System.Random rg)
    {
        for (int t = 0; t < array.Length - 1; t++)
        {
            int r = rg.Next(t, array.Length);
            T tmp = array[r];
            array[r] = array[t];
            array[t] = tmp;
        }
        return array;
    }

}

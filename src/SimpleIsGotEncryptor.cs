/*
 * Converts a 64-bit value to an array of single bits, least significant first, and back.
 */
using System;
using UnityEngine;

public class SimpleIsGotEncryptor : MonoBehaviour {
    public static uint[] GetBitwiseIntArrayFromInt64(UInt64 value, int length)
    {
        uint[] array = new uint[length];
        for (int i = 0; i < length; i++ )
        {
            // Value 6 with length 4 gives {0, 1, 1, 0}.
            uint tmp = (uint) (value & 0x1);
            array[i] = tmp;
            value =  value >> 1;
        }
        return array;
    }

    public static UInt64 GetInt64FromBitwiseIntArray(uint[] arr, int length)
    {
        UInt64 result = 0;
        for (int i = 0; i < length; i++)
        {
            UInt64 tmp = arr[i];
            // tmp is already 64-bit before the shift, so bits up to position 63 land correctly; an
            // entry above 1 would set extra bits.
            unchecked{result = result | (tmp << i);}
        }
        return result;
    }
}

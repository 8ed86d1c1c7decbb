// Stand-in for the CLZF2 LZF library the game ships: the standard LZF decompression.
using System.Collections.Generic;

/// <summary>
/// LZF decoding: control below 32 copies literals, otherwise copies from earlier output.
/// </summary>
public class CLZF2
{
    public static byte[] DllDecompress(byte[] input)
    {
        List<byte> output = new List<byte>(input.Length * 2);
        int i = 0;
        while (i < input.Length)
        {
            int ctrl = input[i++];
            if (ctrl < 32)
            {
                for (int k = 0; k <= ctrl; k++) output.Add(input[i++]);
            }
            else
            {
                int len = ctrl >> 5;
                if (len == 7) len += input[i++];
                int back = output.Count - ((ctrl & 0x1f) << 8) - 1 - input[i++];
                for (int k = 0; k < len + 2; k++) output.Add(output[back + k]);
            }
        }
        return output.ToArray();
    }
}

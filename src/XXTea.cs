/*
 * Encrypts and decrypts byte arrays with a 16-byte key cut from a password. The string overloads
 * wrap the byte versions with UTF-8 and Base64. ToLongs packs bytes into little-endian 32-bit
 * words and ToBytes unpacks them. The word array is mixed in place over several rounds, and
 * Decrypt undoes the same steps in reverse order with the same key words.
 */
using System;
using System.Text;

public class XXTea
{
    #region Encrypt and Decrypt

    /// <summary>
    /// 将字符串xxtea加密
    /// </summary>
    /// <returns>The base64 xxtea string.</returns>
    /// <param name="str">String.</param>
    /// <param name="password">Password.</param>
    public static string Encrypt(string str, string password)
    {
        // The ciphertext is raw bytes, so it is Base64-encoded to give a printable string.
        return Convert.ToBase64String(Encrypt(new UTF8Encoding().GetBytes(str), password));
    }

    /// <summary>
    /// 将xxtea加密的字符串解密
    /// </summary>
    /// <returns>The decrypted string.</returns>
    /// <param name="str">The base64 xxtea string.</param>
    /// <param name="password">Password.</param>
    public static string Decrypt(string str, string password)
    {
        return new UTF8Encoding().GetString(Decrypt(Convert.FromBase64String(str), password));
    }

    /// <summary>
    /// 将字节流加密
    /// </summary>
    /// <returns>加密后的数据</returns>
    /// <param name="bytes">待加密的原始数据.</param>
    /// <param name="password">加密密码，至少8位.</param>
    public static byte[] Encrypt(byte[] bytes, string password)
    {
        if (bytes.Length == 0)
        {
            return bytes;
        }
        if (password.Length < 8)
        {
            throw new System.ArgumentException("The salt for encryption is too short");
        }
        // Doubling grows an 8-character password to 16 characters, and a 9-character one to 18, of
        // which only the first 16 are kept.
        while (password.Length < 16)
        {
            //长度不足16位时循环延长
            password += password;
        }
        uint[] bytes_sz = ToLongs(bytes);
        // A 1–4 byte input becomes a zero-padded pair of words, so its ciphertext is 8 bytes.
        if (bytes_sz.Length == 1)
        {
            Array.Resize(ref bytes_sz, 2);
        }
        uint[] password_sz = ToLongs(new UTF8Encoding().GetBytes(password.Substring(0, 16)));
        uint _sz_count = (uint)bytes_sz.Length;
        uint z = bytes_sz[_sz_count - 1], y = bytes_sz[0], MX;
        uint delta = 0x9E3779B9;
        uint m;
        // Fewer rounds are used for longer data: 2 words give 32 rounds and 10 words give 11.
        uint rounds = 6 + 52 / _sz_count;
        uint sum = 0;
        uint i = 0;
        while (rounds-- > 0)
        {
            sum += delta;
            // Bits 2–3 of sum combine with the word index (i & 3 ^ m) to choose one of the first
            // four key words each step.
            m = sum >> 2 & 3;
            i = 0;
            for (; i < _sz_count - 1; i++)
            {
                y = bytes_sz[i + 1];
                // z is the word just updated and y is the next, not-yet-updated word, so every
                // change spreads forward into the following words.
                bytes_sz[i] += MX = ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (password_sz[i & 3 ^ m] ^ z));
                z = bytes_sz[i];
            }
            y = bytes_sz[0];
            // The last word wraps around to use the first word as its neighbour, and i equals
            // _sz_count - 1 here.
            bytes_sz[_sz_count - 1] += MX = ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (password_sz[i & 3 ^ m] ^ z));
            z = bytes_sz[_sz_count - 1];
        }
        return ToBytes(bytes_sz);
    }

    /// <summary>
    /// 将字节流解密
    /// </summary>
    /// <returns>解密后的数据.</returns>
    /// <param name="bytes">已加密的数据.</param>
    /// <param name="password">密码，至少8位.</param>
    public static byte[] Decrypt(byte[] bytes, string password)
    {
        if (bytes.Length == 0)
        {
            return bytes;
        }
        // The length check stops the loop for an empty password, which doubling would never
        // lengthen.
        while (password.Length > 0 && password.Length < 16)
        {
            //长度不足16位时循环延长
            password += password;
        }

        uint[] bytes_sz = ToLongs(bytes);
        uint[] password_sz = ToLongs(new UTF8Encoding().GetBytes(password.Substring(0, 16)));
        uint _sz_count = (uint)bytes_sz.Length;
        uint z = bytes_sz[_sz_count - 1], y = bytes_sz[0], MX;
        uint delta = 0x9E3779B9;
        uint m;
        uint rounds = 6 + 52 / _sz_count;
        // delta is odd, so subtracting it exactly rounds times is the first time sum returns to
        // zero, even though the multiplication wraps.
        uint sum = rounds * delta;
        uint i = 0;
        while (sum != 0)
        {
            m = sum >> 2 & 3;
            // Words are restored from last to first, the reverse of Encrypt, with the same
            // neighbours and key choice.
            for (i = _sz_count - 1; i > 0; i--)
            {
                z = bytes_sz[i - 1];
                bytes_sz[i] -= MX = ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (password_sz[i & 3 ^ m] ^ z));
                y = bytes_sz[i];
            }
            z = bytes_sz[_sz_count - 1];
            bytes_sz[0] -= MX = ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (password_sz[i & 3 ^ m] ^ z));
            y = bytes_sz[0];
            sum -= delta;
        }
        return ToBytes(bytes_sz);
    }

    #endregion
    #region Long <-> byte[]

    /// <summary>
    /// byte数组转换为uint数组
    /// </summary>
    private static uint[] ToLongs(byte[] s)
    {
        uint[] l = new uint[(int)Math.Ceiling((decimal)s.Length / 4)];
        for (int i = 0; i < l.Length; i++)
        {
            // Missing trailing bytes count as zero, so {1,2,3,4,5} gives 0x04030201 and
            // 0x00000005.
            l[i] = (uint)(s[i * 4] + (i * 4 + 1 < s.Length ? s[i * 4 + 1] << 8 : 0) + (i * 4 + 2 < s.Length ? s[i * 4 + 2] << 16 : 0) + (i * 4 + 3 < s.Length ? s[i * 4 + 3] << 24 : 0));
        }
        return l;
    }

    /// <summary>
    /// uint数组转换为byte数组
    /// </summary>
    private static byte[] ToBytes(uint[] l)
    {
        // The output is always four bytes per word, so it keeps any zero padding that ToLongs
        // added.
        byte[] s = new byte[l.Length * 4];
        for (int i = 0; i < l.Length; i++)
        {
            s[i * 4] = (byte)(l[i] & 0xFF);
            s[i * 4 + 1] = (byte)(l[i] >> 8);
            s[i * 4 + 2] = (byte)(l[i] >> 16);
            s[i * 4 + 3] = (byte)(l[i] >> 24);
        }
        return s;
    }
    #endregion
}

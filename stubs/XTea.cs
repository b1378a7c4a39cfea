// Stand-in for TeaCrypto.XTea of the handheld: a real XTEA block cipher (32 cycles) under a
// key fixed in the class. EncryptString pads the UTF-8 text to whole blocks and gives Base64,
// which a text column holds; Decrypt reverses it.
using System;
using System.Text;

namespace TeaCrypto
{
	public class XTea
	{
		private const uint Delta = 0x9E3779B9;
		private static readonly uint[] Key = { 0x42656C76, 0x6F4E6961, 0x44696172, 0x794B6579 };

		public string EncryptString(string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			int padding = 8 - data.Length % 8;
			byte[] blocks = new byte[data.Length + padding];
			Array.Copy(data, blocks, data.Length);
			for (int i = data.Length; i < blocks.Length; i++)
			{
				blocks[i] = (byte)padding;
			}
			for (int i = 0; i < blocks.Length; i += 8)
			{
				Code(blocks, i, true);
			}
			return Convert.ToBase64String(blocks);
		}

		public string Decrypt(string text)
		{
			byte[] blocks = Convert.FromBase64String(text);
			for (int i = 0; i < blocks.Length; i += 8)
			{
				Code(blocks, i, false);
			}
			return Encoding.UTF8.GetString(blocks, 0, blocks.Length - blocks[blocks.Length - 1]);
		}

		private static void Code(byte[] blocks, int offset, bool encrypt)
		{
			uint v0 = BitConverter.ToUInt32(blocks, offset);
			uint v1 = BitConverter.ToUInt32(blocks, offset + 4);
			unchecked
			{
				if (encrypt)
				{
					for (uint sum = 0, round = 0; round < 32; round++)
					{
						v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + Key[sum & 3]);
						sum += Delta;
						v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + Key[(sum >> 11) & 3]);
					}
				}
				else
				{
					for (uint sum = Delta * 32, round = 0; round < 32; round++)
					{
						v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + Key[(sum >> 11) & 3]);
						sum -= Delta;
						v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + Key[sum & 3]);
					}
				}
			}
			BitConverter.GetBytes(v0).CopyTo(blocks, offset);
			BitConverter.GetBytes(v1).CopyTo(blocks, offset + 4);
		}
	}
}

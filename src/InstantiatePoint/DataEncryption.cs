/*
 * Hides stored numbers as hex text: Encryption writes value XOR key in lowercase hex, so with a
 * key of 0xBF a value of 1 becomes "be". Decode parses the hex and XORs again, and it returns the
 * given fail value for text that is not hex. DecodeOwn yields 0 for the UNLOCK text or text that
 * decodes to 0, and 1 for anything else, bad text included. Score, level and exp share one key.
 */
using System.Globalization;

public class DataEncryption
{
	const int NUMBER_KEY = 0xBF;
	const int T1_KEY = 0xC9;
	const int T2_KEY = 0xEB;
	const int OTHER_KEY = 0xBF;
	const string UNLOCK = "gH";

	static string Encryption (int value, int key)
	{
		return (value ^ key).ToString ("x");
	}

	static int Decode (string info, int key, int fail)
	{
		int value;
		if (!int.TryParse (info, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
			return fail;
		return value ^ key;
	}

	static int DecodeOwn (string info, int key)
	{
		if (info == UNLOCK)
			return 0;
		return Decode (info, key, 1) == 0 ? 0 : 1;
	}

	public static string InfoEncryptionScore (int score)
	{	return Encryption (score, NUMBER_KEY);	}

	public static string InfoEncryptionLevel (int level)
	{	return Encryption (level, NUMBER_KEY);	}

	public static string InfoEncryptionExp (int exp)
	{	return Encryption (exp, NUMBER_KEY);	}

	public static int InfoDecodeScore (string info)
	{	return Decode (info, NUMBER_KEY, 0);	}

	public static int InfoDecodeLevel (string info)
	{	return Decode (info, NUMBER_KEY, 0);	}

	public static int InfoDecodeExp (string info)
	{	return Decode (info, NUMBER_KEY, 0);	}

	public static int InfoDecodeT1 (string info)
	{	return DecodeOwn (info, T1_KEY);	}

	public static int InfoDecodeT2 (string info)
	{	return DecodeOwn (info, T2_KEY);	}

	public static int InfoDecodeOther (string info)
	{	return DecodeOwn (info, OTHER_KEY);	}
}

using System;
using InTheHand.Data.Adoce;

namespace BelvoNia
{
	public class Global
	{
		public static AdoceConnection Connection;

		// The RPN formula that Rpn.DynaReg.GenCode evaluates over the owner's name.
		private const string RegistrationFormula = "key 131 * c + i 7 * +";

		/// <summary>
		/// True only when the code was made for this user name. An empty name would give
		/// "00000" under any formula, so it is never registered.
		/// </summary>
		public static bool ValidateCode(string code, string userName)
		{
			return userName.Length > 0 && code == Rpn.DynaReg.GenCode(userName, RegistrationFormula);
		}

		/// <summary>
		/// The next free RecordId of Diary: one above the largest, or 1 for an empty table.
		/// </summary>
		public static int ReturnNextNumber()
		{
			AdoceCommand com = new AdoceCommand("Select IfNull(Max(RecordId), 0) + 1 As NextId From Diary", Connection);
			AdoceDataReader sqlReader = com.ExecuteReader();
			try
			{
				sqlReader.Read();
				return Convert.ToInt32(sqlReader["NextId"]);
			}
			finally
			{
				sqlReader.Close();
				com.Dispose();
			}
		}
	}
}

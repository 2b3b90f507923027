/*
 * Protocol command codes as int constants. Each CS_ name and the SC_ name with the same digits
 * hold the same number, so the two sides of a pair cannot be told apart by value alone. SC_11007
 * has no CS_ partner.
 */
namespace pb
{
	public class MessageDef
	{
		public const int SC_11007 = 11007;
		public const int CS_11008 = 11008;
		public const int SC_11008 = 11008;
		public const int CS_16201 = 16201;
		public const int SC_16201 = 16201;
		public const int CS_16202 = 16202;
		public const int SC_16202 = 16202;
		public const int CS_16203 = 16203;
		public const int SC_16203 = 16203;
		public const int CS_16204 = 16204;
		public const int SC_16204 = 16204;
		public const int CS_16205 = 16205;
		public const int SC_16205 = 16205;
		public const int CS_16206 = 16206;
		public const int SC_16206 = 16206;
		public const int CS_16207 = 16207;
		public const int SC_16207 = 16207;
		public const int CS_16208 = 16208;
		public const int SC_16208 = 16208;
	}
}

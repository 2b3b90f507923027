/// <summary>
/// Command code constants in which each cs_ entry has the same value as its sc_ entry; 16407 exists
/// only as sc_16407.
/// </summary>
public class cmd
{
	public const int cs_16401 = 16401;
	public const int sc_16401 = 16401;
	public const int cs_16402 = 16402;
	public const int sc_16402 = 16402;
	public const int cs_16403 = 16403;
	public const int sc_16403 = 16403;
	public const int cs_16404 = 16404;
	public const int sc_16404 = 16404;
	public const int cs_16405 = 16405;
	public const int sc_16405 = 16405;
	public const int cs_16406 = 16406;
	public const int sc_16406 = 16406;
	public const int sc_16407 = 16407;
	public const int cs_16408 = 16408;
	public const int sc_16408 = 16408;
}

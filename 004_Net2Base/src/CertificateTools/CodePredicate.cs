/*
 * Callback signature that tests an integer code and returns true or false.
 */
namespace CertificateTools
{
	public delegate bool CodePredicate(int code);
}

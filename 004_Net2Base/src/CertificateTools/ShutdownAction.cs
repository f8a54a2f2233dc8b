/*
 * Internal callback signature with no arguments and no return value.
 */
namespace CertificateTools
{
	internal delegate void ShutdownAction();
}

/*
 * Internal callback signature that receives an exception and returns nothing.
 */
using System;

namespace CertificateTools
{
	internal delegate void ErrorHandler(Exception value);
}

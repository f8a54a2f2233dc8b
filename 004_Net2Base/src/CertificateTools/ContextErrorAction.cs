/*
 * Generic callback that takes an aF context and an Exception value.
 */
using System;

namespace CertificateTools
{
	public delegate void ContextErrorAction<TSender, TReceiver>(aF<TSender, TReceiver> context, Exception value) where TSender : class where TReceiver : class;
}

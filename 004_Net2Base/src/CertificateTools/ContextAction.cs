/*
 * Generic callback that takes an aF context over two reference types.
 */
namespace CertificateTools
{
	public delegate void ContextAction<TSender, TReceiver>(aF<TSender, TReceiver> context) where TSender : class where TReceiver : class;
}

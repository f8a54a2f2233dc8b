/*
 * Generic callback that takes an aF context plus one item of its first type argument.
 */
namespace CertificateTools
{
	public delegate void ContextItemAction<TSender, TReceiver>(aF<TSender, TReceiver> context, TSender sender) where TSender : class where TReceiver : class;
}

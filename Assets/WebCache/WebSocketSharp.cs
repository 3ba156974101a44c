/*
 * Declares a delegate that takes a WebCacheBase and returns a bool.
 */
namespace WebCache {
	public delegate bool _delegateProcess( WebCacheBase cacheBase );
}

/*
 * Pairs a Request with flags for completion and for cache origin.
 */
namespace HTTP
{
    public class DiskCacheOperation
    {
        public bool isDone;
        public bool fromCache;
        public Request request;
    }
}

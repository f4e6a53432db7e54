/*
 * Describes a cookie's scope by domain, path, secure flag and script access, set either from
 * explicit values or copied from a Cookie.
 */
namespace HTTP
{
    public class CookieAccessInfo
    {
        public string domain;
        public string path;
        public bool secure;
        /// <summary>
        /// Defaults to true, so the constructors without this argument leave cookies
        /// script-accessible.
        /// </summary>
        public bool scriptAccessible = true;

        public CookieAccessInfo(string domain, string path)
        {
            this.domain = domain;
            this.path = path;
        }

        /// <summary>
        /// Leaves scriptAccessible at its true default.
        /// </summary>
        public CookieAccessInfo(string domain, string path, bool secure)
        {
            this.domain = domain;
            this.path = path;
            this.secure = secure;
        }

        public CookieAccessInfo(string domain, string path, bool secure, bool scriptAccessible)
        {
            this.domain = domain;
            this.path = path;
            this.secure = secure;
            this.scriptAccessible = scriptAccessible;
        }

        /// <summary>
        /// Copies all four fields; a null cookie throws.
        /// </summary>
        public CookieAccessInfo(Cookie cookie)
        {
            this.domain = cookie.domain;
            this.path = cookie.path;
            this.secure = cookie.secure;
            this.scriptAccessible = cookie.scriptAccessible;
        }
    }
}

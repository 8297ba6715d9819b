/*
 * CefSharp cookie visitor that hands each visited cookie to the SendCookie callback when one is
 * set.
 */
using CefSharp;
using System;

namespace LiveVideoDownload.util
{
    
    public class CookieVisitor : ICookieVisitor, IDisposable
    {
        
        public Action<Cookie> SendCookie;
             
        public bool Visit(Cookie cookie, int count, int total, ref bool deleteCookie)
        {
            if (this.SendCookie != null)
            {
                this.SendCookie(cookie);
            }
            // Returning true continues the enumeration; deleteCookie is left untouched, so no
            // cookie is removed.
            return true;
        }
             
        public void Dispose()
        {
        }
    }
}

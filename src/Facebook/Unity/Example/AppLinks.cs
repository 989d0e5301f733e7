/*
 * Menu page that requests app link data and, on mobile only, fetches deferred app link data,
 * reporting both through HandleResult.
 */
using Facebook.Unity;

namespace Facebook.Unity.Example
{
    internal class AppLinks : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            // Off mobile, the deferred fetch button is not drawn at all.
            if (Constants.IsMobile && this.Button("Fetch Deferred App Link"))
            {
                FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
            }
        }
    }
}

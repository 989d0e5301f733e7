/*
 * Menu page whose single button refreshes the current Facebook access token and reports the
 * outcome through the inherited result handler.
 */
using Facebook.Unity;

namespace Facebook.Unity.Example
{
    internal class AccessTokenMenu : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Refresh Access Token"))
            {
                FB.Mobile.RefreshCurrentAccessToken(this.HandleResult);
            }
        }
    }
}

/*
 * Menu page whose button logs an unlocked-achievement app event with a description parameter,
 * updates the status text and logs where results may appear.
 */
using System.Collections.Generic;

namespace Facebook.Unity.Example
{
    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";

                FB.LogAppEvent(AppEventName.UnlockedAchievement, parameters: new Dictionary<string, object>() {
                    { AppEventParameterName.Description, "Clicked 'Log AppEvent' button" }
                });
                // The analytics address is built by appending the current FB.AppId.
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}

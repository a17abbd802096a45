/*
 * Shows a menu button that logs the achievement-unlocked app event, with a description parameter,
 * through the Facebook SDK. It then updates the status text and writes a log line that includes
 * the app id.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                // The status is set right away, because no callback is passed to report whether
                // logging succeeded.
                this.Status = "Logged FB.AppEvent";
                FB.LogAppEvent(
                    "fb_mobile_achievement_unlocked", 
                    parameters: new Dictionary<string, object>() 
                    { 
                        { "fb_description", "Clicked 'Log AppEvent' button" }
                    });
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}

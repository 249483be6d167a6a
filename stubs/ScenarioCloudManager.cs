// Stand-in for the Scenario Cloud sign-in and subscription service: signed out and unpaid unless a
// test signs it in and sets the end of a subscription.
using System;

namespace LLEAP.ScenarioCloud
{
    public class ScenarioCloudManager
    {
        static readonly ScenarioCloudManager instance = new ScenarioCloudManager();

        public static ScenarioCloudManager Get() => instance;

        public bool IsLoggedIn { get; set; }

        public DateTime SubscriptionEnd { get; set; }

        public bool IsSubscriptionValid() => SubscriptionEnd > DateTime.Now;

        public int GetSubscriptionRemainingDays() => (int)(SubscriptionEnd.Date - DateTime.Today).TotalDays;
    }
}

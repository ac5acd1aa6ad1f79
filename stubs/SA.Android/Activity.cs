// Stand-in for the Android plug-in's activity and intents (SA.Android.App, SA.Android.Content):
// starting an activity prints the intent.
using System;

namespace SA.Android.Content
{
    public class AN_Intent
    {
        public string Action { get; private set; }
        public Uri Data { get; private set; }

        public AN_Intent(string action, Uri data)
        {
            Action = action;
            Data = data;
        }
    }
}

namespace SA.Android.App
{
    public class AN_MainActivity
    {
        public static AN_MainActivity Instance { get; } = new AN_MainActivity();

        public void StartActivity(SA.Android.Content.AN_Intent intent)
        {
            Console.WriteLine("[activity] " + intent.Action + " " + intent.Data.OriginalString);
        }
    }
}

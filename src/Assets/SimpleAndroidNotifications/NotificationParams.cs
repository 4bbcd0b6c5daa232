using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>
    /// Plain settings for one notification. By default it uses a bell icon, sound, vibration and a
    /// green light pulsing 3000 ms on and 3000 ms off, in Schedule mode.
    /// </summary>
    public class NotificationParams
    {
        //Unique ID. 
        //You should specify only one notification with one Id value. 
        //If you specify more than one Notification object with same Id value - only last will be used.
        public int Id;

        //Time span before notification sending.
        public TimeSpan Delay;

        //Main Text of notification.
        public string Message;

        //Text of notification that will be shown at notification panel label. If you want to hide this part - just make it null.
        public string Ticker;

        //Notification title. 
        public string Title;

        //Small icon that will be shown at status bar on the left corner (actually small icons is the white icons). Select one of icons.
        public NotificationIcon SmallIcon = NotificationIcon.Bell;

        //Color of small icon placed to the notification body.
        public Color SmallIconColor;

        //Notification icon that shown near to message. 
        //Should be placed to the AndroidManifest.xml (it should be placed in decodable form).
        public string LargeIcon;

        //Should notification sound be played? (default true);
        public bool Sound = true;

        //Should notification vibrate? (default true)
        public bool Vibrate = true;
        /// <summary>
        /// Two entries of 1000 by default.
        /// </summary>
        public int[] Vibration = {1000, 1000};

        //Do light pulsation when notification appears.
        public bool Light = true;

        //Time in ms for light on.
        public int LightOnMs = 3000;

        //Time in ms for light off.
        public int LightOffMs = 3000;

        //Color of light pulsation.
        public Color LightColor = Color.green;

        //Way how notification works. Default mode - Schedule.
        public NotificationExecuteMode Mode = NotificationExecuteMode.Schedule;
    }
}

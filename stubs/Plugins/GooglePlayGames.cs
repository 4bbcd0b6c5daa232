// Stand-in for the Google Play Games plug-in: the sign-in it adds to Unity's Social API is the
// local player of UnityEngine.Social. Events incremented are kept and printed; the quests UI
// answers with the player's choice (a setting the host makes) or closes with none. The types that
// src/GooglePlayGames and src/Com only name are empty.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Quests;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Instance { get { return instance; } }

        /// <summary>
        /// The plug-in's Activate makes its platform Social.Active; this one only logs and returns
        /// the shared instance, so Social calls stay with Unity's default platform.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Debug.Log("[Sign-in] Google Play Games activated");
            return instance;
        }

        public bool IsAuthenticated() { return Social.localUser.authenticated; }

        public IQuestsClient Quests { get; } = new QuestsClient();

        public IEventsClient Events { get; } = new EventsClient();
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { Success }

    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    // Only imported by the game, never used; the namespace must exist.
    public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEventsClient
    {
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }

    public class EventsClient : IEventsClient
    {
        public static readonly Dictionary<string, uint> counts = new Dictionary<string, uint>();

        /// <summary>
        /// The plug-in sends increments to the Play Games service; here each id's running total
        /// lives only in the static counts dictionary, and an id not yet counted starts from zero.
        /// </summary>
        public void IncrementEvent(string eventId, uint stepsToIncrement)
        {
            uint count;
            counts.TryGetValue(eventId, out count);
            counts[eventId] = count + stepsToIncrement;
            Debug.Log("[Sign-in] event " + eventId + " = " + counts[eventId]);
        }
    }
}

namespace GooglePlayGames.BasicApi.Quests
{
    public enum QuestUiResult { UserRequestsQuestAcceptance, UserRequestsMilestoneClaiming, UserCanceled }
    public enum QuestAcceptStatus { Success }
    public enum QuestClaimMilestoneStatus { Success }

    public interface IQuestMilestone
    {
        byte[] CompletionRewardData { get; }
    }

    public interface IQuest
    {
        IQuestMilestone Milestone { get; }
    }

    public interface IQuestsClient
    {
        void ShowAllQuestsUI(Action<QuestUiResult, IQuest, IQuestMilestone> callback);
        void Accept(IQuest quest, Action<QuestAcceptStatus, IQuest> callback);
        void ClaimMilestone(IQuestMilestone milestone, Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> callback);
    }

    public class QuestsClient : IQuestsClient
    {
        class Milestone : IQuestMilestone
        {
            public byte[] CompletionRewardData { get; set; }
        }

        class Quest : IQuest
        {
            public IQuestMilestone Milestone { get; set; }
        }

        /// <summary>Setting: what the player picks in the quests UI.</summary>
        public static QuestUiResult choice = QuestUiResult.UserCanceled;
        /// <summary>Setting: the reward data of the milestone the player claims.</summary>
        public static string rewardData = "{\"gold\":50}";

        public void ShowAllQuestsUI(Action<QuestUiResult, IQuest, IQuestMilestone> callback)
        {
            Debug.Log("[Sign-in] quests shown, player picks " + choice);
            Quest quest = new Quest { Milestone = new Milestone { CompletionRewardData = System.Text.Encoding.UTF8.GetBytes(rewardData) } };
            QuestUiResult picked = choice;
            Engine.Later(() => callback(picked, quest, quest.Milestone));
        }

        /// <summary>
        /// Accept and ClaimMilestone always report Success, where the plug-in can also answer with
        /// failure statuses.
        /// </summary>
        public void Accept(IQuest quest, Action<QuestAcceptStatus, IQuest> callback)
        {
            Debug.Log("[Sign-in] quest accepted");
            Engine.Later(() => callback(QuestAcceptStatus.Success, quest));
        }

        public void ClaimMilestone(IQuestMilestone milestone, Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> callback)
        {
            Debug.Log("[Sign-in] milestone claimed");
            Quest quest = new Quest { Milestone = milestone };
            Engine.Later(() => callback(QuestClaimMilestoneStatus.Success, quest, milestone));
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class GoogleApiClient { }

    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}

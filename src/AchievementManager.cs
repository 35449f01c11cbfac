/*
 * Unlocks game achievements through Play Games services, either at once or through a queue that
 * ReportQueuedAchievements sends later. Each unlock is recorded locally as a PlayerPrefs key made
 * of "UA_" plus the identifier. Both queueing and unlocking check that key first, so an
 * achievement is sent at most once on a device while the key exists. Unlocking needs a signed-in
 * player and otherwise returns without setting the key. One static lock guards the queue
 * dictionary for both queueing and reporting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementManager
{
  /// <summary>
  /// Shared by QueueUnlockAchievement and ReportQueuedAchievements so the dictionary is never
  /// enumerated and changed at the same time.
  /// </summary>
  private static object reportingQueueLock = new object();
  /// <summary>
  /// Static and not stored in PlayerPrefs, so it stops repeat queueing of the secret room
  /// achievement only within one run of the app.
  /// </summary>
  private static bool secretRoomUnlockedReportedFlag = false;
  private static bool queuedClearedSharkAchievementFlag = false;
  private static bool queuedClearedShark5TimesAchievementFlag = false;
  private static bool queuedClearedCatAchievementFlag = false;
  private static bool queuedDodgedBulletAchievementFlag = false;
  /// <summary>
  /// Maps an identifier to whether its unlock should show a notification; keys are unique, so an
  /// achievement sits in the queue at most once until the next flush.
  /// </summary>
  private static IDictionary<string, bool> achievementReportQueue = new Dictionary<string, bool>();

  public static void ShowAchievements()
  {
    // Without a connection only an alert is shown; a player who is not signed in is sent to
    // authentication instead of the achievements screen, so a second call is needed to open it.
    if (!Helpers.HasInternetConnection())
    {
      EtceteraAndroid.showAlert("No Internet", "You must be connected to the " +
          "internet to access achievements.", "Done");
      return;
    }

    if (PlayGameServices.isSignedIn())
    {
      PlayGameServices.showAchievements();
    }
    else
    {
      PlayGameServices.authenticate();
    }
  }
 
  public static void ReportQueuedAchievements()
  {
    lock (reportingQueueLock)
    {
      // Each entry goes through UnlockAchievement, which skips it if it is already flagged or the
      // player is not signed in; the queue is emptied afterwards in either case, so a skipped
      // entry is not retried by a later flush.
      foreach (KeyValuePair<string, bool> queueItem in AchievementManager.achievementReportQueue)
      {
        UnlockAchievement(queueItem.Key, queueItem.Value);
      }
      AchievementManager.achievementReportQueue.Clear();
    }
  }

  public static void QueueUnlockCollectedHOPPYAchievement()
  {
    string identifier = "ACHIEVEMENT_ID_COLLECTED_HOPPY";
    QueueUnlockAchievement(identifier);
  }


  public static void QueueUnlockedSecretRoomAchievement()
  {
    if (AchievementManager.secretRoomUnlockedReportedFlag) return;
    AchievementManager.secretRoomUnlockedReportedFlag = true;

    string identifier = "ACHIEVEMENT_ID_SECRET_ROOM";
    QueueUnlockAchievement(identifier);
  }


  public static void UnlockSecretFrogAchievementByFrogNumber(int frogNumber)
  {
    // Only frog numbers 39, 42 and 31 map to an achievement, and any other number does nothing;
    // these unlock at once rather than through the queue.
    if (frogNumber == 39)    UnlockedSecretCharacterSkinny();
    if (frogNumber == 42)    UnlockedSecretCharacterXeno();
    if (frogNumber == 31)    UnlockedSecretCharacterMedusa();
  }

  // Get secret frogs
  public static void UnlockedSecretCharacterSkinny()
  {
    string identifier = "ACHIEVEMENT_ID_SECRET_SKINNY";
    UnlockAchievement(identifier);
  }

  public static void UnlockedSecretCharacterMedusa()
  {
    string identifier = "ACHIEVEMENT_ID_SECRET_MEDUSA";
    UnlockAchievement(identifier);
  }

  public static void UnlockedSecretCharacterXeno()
  {
    string identifier = "ACHIEVEMENT_ID_SECRET_XENO";
    UnlockAchievement(identifier);
  }

  public static void UnlockScoreBasedAchievement(int score)
  {
    string identifier10 = "ACHIEVEMENT_ID_SCORE_10";
    string identifier25 = "ACHIEVEMENT_ID_SCORE_25";
    string identifier50 = "ACHIEVEMENT_ID_SCORE_50";
    string identifier100 = "ACHIEVEMENT_ID_SCORE_100";
    string identifier1000 = "ACHIEVEMENT_ID_SCORE_1000";
    // Check 10 score
    if (score >= 10)
    {
      UnlockAchievement(identifier10);
    }
    // 25
    if (score >= 25)
    {
      UnlockAchievement(identifier25);
    }
    // 50
    if (score >= 50)
    {
      UnlockAchievement(identifier50);
    }
    // 100
    if (score >= 100)
    {
      UnlockAchievement(identifier100);
    }
    // 1000
    if (score >= 1000)
    {
      UnlockAchievement(identifier1000);
    }
  }

  public static void CheckAndUnlock1000GamesPlayed()
  {
    string identifier = "ACHIEVEMENT_ID_1000_GAMES";
    // The local flag is checked before the games-played count is read, so once the achievement is
    // unlocked no count lookup happens.
    if (HasUnlockedAchievement(identifier)) return;
    if (GlobalSettings.GetNumberOfGamesPlayed() < 1000) return;

    // Unlock achievement
    UnlockAchievement(identifier);
  }

  public static bool HasQueuedClearedSharkAchievement()
  {
    return AchievementManager.queuedClearedSharkAchievementFlag;
  }

  public static void QueueClearedSharkAchievement()
  {
    // The flag stays true for the rest of the run, even after the queue is flushed, so callers can
    // use HasQueuedClearedSharkAchievement to avoid queueing it again.
    AchievementManager.queuedClearedSharkAchievementFlag = true;
    string identifier = "ACHIEVEMENT_ID_CLEARED_SHARK";
    QueueUnlockAchievement(identifier);
  }

  public  static int clearedSharkCounter
  {
    // Stored under the same "UA_" prefix as the unlock flags and read as 0 when the key is absent.
    get { return PlayerPrefs.GetInt("UA_clearedSharkCounter", 0); }
    set { PlayerPrefs.SetInt("UA_clearedSharkCounter", value); }
  }

  public static bool HasQueuedClearedShark5TimesAchievement()
  {
    return AchievementManager.queuedClearedShark5TimesAchievementFlag;
  }

  public static void QueueClearedShark5TimesAchievement()
  {
    AchievementManager.queuedClearedShark5TimesAchievementFlag = true;
    string identifier = "ACHIEVEMENT_ID_CLEARED_SHARK_5_TIMES";
    QueueUnlockAchievement(identifier);
  }

  public static bool HasQueuedClearedCatAchievement()
  {
    return AchievementManager.queuedClearedCatAchievementFlag;
  }

  public static void QueueClearedCatAchievement()
  {
    AchievementManager.queuedClearedCatAchievementFlag = true;
    string identifier = "ACHIEVEMENT_ID_CLEARED_CAT";
    QueueUnlockAchievement(identifier);
  }

  public static bool HasQueuedDodgedBulletAchievement()
  {
    return AchievementManager.queuedDodgedBulletAchievementFlag;
  }

  public static void QueueDodgedBulletAchievement()
  {
    AchievementManager.queuedDodgedBulletAchievementFlag = true;
    string identifier = "ACHIEVEMENT_ID_DODGED_BULLET";
    QueueUnlockAchievement(identifier);
  }


  private static void QueueUnlockAchievement(string identifier, bool showNotification = true)
  {
    // An achievement already flagged locally never enters the queue.
    if (HasUnlockedAchievement(identifier)) return;
    
    lock (reportingQueueLock)
    {
      // A second request for an identifier that is already queued is ignored, so the first
      // showNotification value is the one kept.
      if (AchievementManager.achievementReportQueue.ContainsKey(identifier)) return;
      AchievementManager.achievementReportQueue.Add(identifier, showNotification);
    }
  }

  private static void UnlockAchievement(string identifier, bool showNotification = true)
  {
    // When the player is not signed in nothing is flagged, so a later direct call can still unlock
    // the achievement.
    if (HasUnlockedAchievement(identifier) || PlayerNotAuthenticated()) return;

    PlayGameServices.unlockAchievement(identifier,  showNotification);
    // The flag is set right after the request, and this code checks no result from the service.
    FlagAchievementUnlocked(identifier);
  }

  private static bool PlayerNotAuthenticated()
  {
    return !PlayGameServices.isSignedIn();
  }

  private static bool HasUnlockedAchievement(string identifier)
  {
    return  PlayerPrefs.HasKey("UA_" + identifier);
  }

  private static void FlagAchievementUnlocked(string identifier)
  {
    PlayerPrefs.SetInt("UA_" + identifier, 1);
  }
}

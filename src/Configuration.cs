using UnityEngine;
using System;
using System.Xml.Serialization;

/**
 * Configuration.
 * This script holds the game configuration. It is instanciated once at start and is accessible for every scripts.
 * NOTE: Some variables won't be accessible for the browser version *
 */
public class Configuration : MonoBehaviour
{

    public static int MODULE_TYPE_CHANGE_DISTANCE = 150;
    public static float MIN_START_SPEED = 3f;
    public static float MIN_START_SPEED_TUTORIAL = 2.8f;
    public static float MAX_SPEED = 4.4f;
    public static int DISTANCE_BEFORE_FIRST_POWERUP = 60;
    public static int DISTANCE_BEFORE_NEXT_POWERUP = 60;
    public static int DISTANCE_BEFORE_FIRST_POWERDOWN = 200;
    public static int DISTANCE_BEFORE_NEXT_POWERDOWN = 100;
    public static int DISTANCE_BEFORE_YELLOW = 500;
    public static int EASY_MODE = 1000;
    public static int XP_PER_LEVEL = 20;
    public static string APP_NAME = "Turbo Bugs";
    public static string BUNDLE_IDENTIFIER = "com.velsato.bugslife";
    public static string APP_VERSION = "2.0";

    public static string IOS_LINK = "https://itunes.apple.com/app/id727485379";
    public static string GOOGLE_LINK = "https://play.google.com/store/apps/details?id=" + BUNDLE_IDENTIFIER;

    public static string ULTIMATE_SHARE_LINK = "https://www.studio.example/r/turbo-bugs-share/";
    public static string GOOGLE_PLAY_GAME_SERVICES_ID = "YOUR_GOOGLE_PLAY_GAME_SERVICES_ID";

    public static string SERVICES_AUTHORIZATION = "Basic YOUR_SERVICES_CREDENTIALS";
    public static string DATA_SERVICE_URL = "https://mobile.publisher.example/dcs/services/collect_data/";
    public static string PURCHASE_DATA_COLLECTION_URL = "https://mobile.publisher.example/ultimate/purchase-log/ios/" + BUNDLE_IDENTIFIER;
    public static string PURCHASE_DATA_COLLECTION_URL_GOOGLE = "https://mobile.publisher.example/ultimate/purchase-log/google/" + BUNDLE_IDENTIFIER;
    public static string MEDIATION_URL = "https://mobile.publisher.example/ultimate/ad-configuration/ios/" + BUNDLE_IDENTIFIER + "?version=7";
    public static string MEDIATION_URL_GOOGLE = "https://mobile.publisher.example/ultimate/ad-configuration/google/" + BUNDLE_IDENTIFIER + "?version=7";
    public static string NEWS_URL = "https://mobile.publisher.example/ultimate/news/ios/" + BUNDLE_IDENTIFIER;
    public static string NEWS_URL_GOOGLE = "https://mobile.publisher.example/ultimate/news/google/" + BUNDLE_IDENTIFIER;

    public static string IAB_ANDROID_KEY = "YOUR_IAB_ANDROID_PUBLIC_KEY";

    // Flurry keys
    public static string FLURRY_IOS_KEY = "YOUR_FLURRY_IOS_KEY";
    public static string FLURRY_ANDROID_KEY = "YOUR_FLURRY_ANDROID_KEY";

    public static string CHARTBOOST_IOS_ID = "YOUR_CHARTBOOST_IOS_ID";
    public static string CHARTBOOST_IOS_SIG = "YOUR_CHARTBOOST_IOS_SIGNATURE";

    public static string CHARTBOOST_GOOGLE_ID = "YOUR_CHARTBOOST_GOOGLE_ID";
    public static string CHARTBOOST_GOOGLE_SIG = "YOUR_CHARTBOOST_GOOGLE_SIGNATURE";

    public static string REVMOB_IOS_ID = "YOUR_REVMOB_IOS_ID";
    public static string REVMOB_GOOGLE_ID = "YOUR_REVMOB_GOOGLE_ID";

    public static string VUNGLE_IOS_ID = "YOUR_VUNGLE_IOS_ID";
    public static string VUNGLE_GOOGLE_ID = "YOUR_VUNGLE_GOOGLE_ID";

    public static string TAPJOY_IOS_ID = "YOUR_TAPJOY_IOS_ID";
    public static string TAPJOY_IOS_SECRET = "YOUR_TAPJOY_IOS_SECRET";
    public static string TAPJOY_ANDROID_ID = "YOUR_TAPJOY_ANDROID_ID";
    public static string TAPJOY_ANDROID_SECRET = "YOUR_TAPJOY_ANDROID_SECRET";
    
    public static int NATIVE_X_APP_ID = 0;
    public static int NATIVE_X_APP_ID_GOOGLE = 0;
    public static int NATIVE_X_ACTION_ID = 0;
    public static int NATIVE_X_ACTION_ID_ANDROID = 0;

    public static string PARSE_APP_KEY = "YOUR_PARSE_APP_KEY";
    public static string PARSE_CLIENT_KEY = "YOUR_PARSE_CLIENT_KEY";

    public static string DISTIMO_SDK_KEY = "YOUR_DISTIMO_SDK_KEY";


    /*********************************************
    // player props
    **********************************************/
    public static int playerLevel() {
        // Reading writes the value straight back, so the first call stores the default level 1 and
        // the key exists from then on. Every getter in this class follows the same read-then-write
        // pattern, so calling a getter is never side-effect free.
        int _playerLevel = PlayerPrefs.GetInt("playerLevel",1);
        PlayerPrefs.SetInt("playerLevel", _playerLevel);
        return _playerLevel;
    }
    public static void playerLevel(int value) {
        PlayerPrefs.SetInt("playerLevel", value);
    }
    /*********************************************
    // nb of cherries
    **********************************************/
    public static int cherries() {
        // With no default given, PlayerPrefs returns 0 for a missing key, so a fresh install
        // starts with zero cherries and the getter then stores that 0.
        int _nb = PlayerPrefs.GetInt("cherries");
        PlayerPrefs.SetInt("cherries", _nb);
        return _nb;
    }
    public static void cherries(int value) {
        PlayerPrefs.SetInt("cherries", value);
    }
    /*********************************************
    // nb of melons
    **********************************************/
    public static int melons() {
        int _nb = PlayerPrefs.GetInt("melons");
        PlayerPrefs.SetInt("melons", _nb);
        return _nb;
    }
    public static void melons(int value) {
        PlayerPrefs.SetInt("melons", value);
    }
    /*********************************************
    // sound is on/off
    **********************************************/
    public static bool soundIsOn() {
        // Sound defaults to on; the first read saves true so later reads agree even if the default
        // here changes.
        bool _bool = PlayerPrefsProxy.GetBool("soundIsOn", true);
        PlayerPrefsProxy.SetBool("soundIsOn", _bool);
        return _bool;
    }
    public static void soundIsOn(bool value) {
        PlayerPrefsProxy.SetBool("soundIsOn", value);
    }
    /*********************************************
    // notifications are on/off
    **********************************************/
    public static bool notifications() {
        bool _bool = PlayerPrefsProxy.GetBool("notifications", true);
        PlayerPrefsProxy.SetBool("notifications", _bool);
        return _bool;
    }
    public static void notifications(bool value) {
        PlayerPrefsProxy.SetBool("notifications", value);
    }
    /*********************************************
    // vibration is on/off
    **********************************************/
    public static bool vibration() {
        bool _bool = PlayerPrefsProxy.GetBool("vibration", true);
        PlayerPrefsProxy.SetBool("vibration", _bool);
        return _bool;
    }
    public static void vibration(bool value) {
        PlayerPrefsProxy.SetBool("vibration", value);
    }
    /*********************************************
    // skipTitleAnim
    **********************************************/
    public static bool skipTitleAnim() {
        // The title animation defaults to playing, and false is stored on first read.
        bool _bool = PlayerPrefsProxy.GetBool("skipTitleAnim", false);
        PlayerPrefsProxy.SetBool("skipTitleAnim", _bool);
        return _bool;
    }
    public static void skipTitleAnim(bool value) {
        PlayerPrefsProxy.SetBool("skipTitleAnim", value);
    }
    /*********************************************
    // tryAgain
    **********************************************/
    public static bool tryAgain() {
        bool _bool = PlayerPrefsProxy.GetBool("tryAgain", false);
        PlayerPrefsProxy.SetBool("tryAgain", _bool);
        return _bool;
    }
    public static void tryAgain(bool value) {
        PlayerPrefsProxy.SetBool("tryAgain", value);
    }
    /*********************************************
    // lightnings
    **********************************************/
    public static int lightnings() {
        int _nb = PlayerPrefs.GetInt("lightnings");
        PlayerPrefs.SetInt("lightnings", _nb);
        return _nb;
    }
    public static void lightnings(int value) {
        PlayerPrefs.SetInt("lightnings", value);
    }
    /*********************************************
    // currentCharacterId
    **********************************************/
    public static string currentCharacterId() {
        // A new player starts as "bug1"; that id is saved on first read.
        string _str = PlayerPrefs.GetString("currentCharacterId", "bug1");
        PlayerPrefs.SetString("currentCharacterId", _str);
        return _str;
    }
    public static void currentCharacterId(string value) {
        PlayerPrefs.SetString("currentCharacterId", value);
    }
    /*********************************************
    // check if user has character or not
    **********************************************/
    public static bool unlockedCharacter(string id) {
        // Each character has its own key, "unlockedCharacter_" plus the id. An empty id still
        // gives the valid key "unlockedCharacter_", and any id not yet seen reads as locked.
        bool _bool = PlayerPrefsProxy.GetBool("unlockedCharacter_" + id, false);
        PlayerPrefsProxy.SetBool("unlockedCharacter_" + id, _bool);
        return _bool;
    }
    public static void unlockedCharacter(string id, bool value) {
        PlayerPrefsProxy.SetBool("unlockedCharacter_" + id, value);
    }
    /*********************************************
    // check if tutorial was passed
    **********************************************/
    public static bool tutorialPassed() {
        bool _bool = PlayerPrefsProxy.GetBool("tutorialPassed", false);
        PlayerPrefsProxy.SetBool("tutorialPassed", _bool);
        return _bool;
    }
    public static void tutorialPassed(bool value) {
        PlayerPrefsProxy.SetBool("tutorialPassed", value);
    }
    /*********************************************
    // Check if pn token was sent to the server
    **********************************************/
    public static bool pnTokenSent() {
        bool _bool = PlayerPrefsProxy.GetBool("pnTokenSent", false);
        PlayerPrefsProxy.SetBool("pnTokenSent", _bool);
        return _bool;
    }
    public static void pnTokenSent(bool value) {
        PlayerPrefsProxy.SetBool("pnTokenSent", value);
    }
    /*********************************************
    // Check if user iformation was collected
    **********************************************/
    public static bool dataCollected() {
        bool _bool = PlayerPrefsProxy.GetBool("dataCollected", false);
        PlayerPrefsProxy.SetBool("dataCollected", _bool);
        return _bool;
    }
    public static void dataCollected(bool value) {
        PlayerPrefsProxy.SetBool("dataCollected", value);
    }

    /*********************************************
    // Last Screen
    **********************************************/
    public static string lastScreen() {
        // The default screen name comes from FlurryEvents, so changing that constant changes what
        // a fresh install reports as its last screen.
        string _string = PlayerPrefs.GetString("lastScreen", FlurryEvents.SCREEN_MAIN);
        PlayerPrefs.SetString("lastScreen", _string);
        return _string;
    }
    public static void lastScreen(string value) {
        PlayerPrefs.SetString("lastScreen", value);
    }

    /*********************************************
    // check the next android notif id
    **********************************************/
    public static int currentNotifIdAndroid() {
        int _current = PlayerPrefs.GetInt("currentNotifIdAndroid");
        PlayerPrefs.SetInt("currentNotifIdAndroid", _current);
        return _current;
    }
    public static void currentNotifIdAndroid(int value) {
        PlayerPrefs.SetInt("currentNotifIdAndroid", value);
    }
    /*********************************************
    // timestap for the start of the 24 hours for daily bonus
    **********************************************/
    public static int bonusTimestamp() {
        // The default is the current time, so the first read starts the 24 hour bonus window now
        // and saves that moment. Later reads return the stored start, not the present time. The
        // cast to int truncates whatever Utils.getTimeStamp returns to fit PlayerPrefs, which
        // stores only 32-bit ints.
        int _current = PlayerPrefs.GetInt("bonusTimestamp", (int) Utils.getTimeStamp(System.DateTime.Now));
        PlayerPrefs.SetInt("bonusTimestamp", _current);
        return _current;
    }
    public static void bonusTimestamp(int value) {
        PlayerPrefs.SetInt("bonusTimestamp", value);
    }
    /*********************************************
    // last bonus collected
    **********************************************/
    public static int lastBonus() {
        int _current = PlayerPrefs.GetInt("lastBonus", 0);
        PlayerPrefs.SetInt("lastBonus", _current);
        return _current;
    }
    public static void lastBonus(int value) {
        PlayerPrefs.SetInt("lastBonus", value);
    }


    public static string remoteBalance() {
        // An empty string means no remote balance has been stored yet.
        string _current = PlayerPrefs.GetString("remoteBalance", string.Empty);
        PlayerPrefs.SetString("remoteBalance", _current);
        return _current;
    }
    public static void remoteBalance(string value) {
        PlayerPrefs.SetString("remoteBalance", value);
    }

    /*********************************************
    // upgrade level
    **********************************************/
    public static int upgrade(string id) {
        // Upgrade levels are keyed "upgrade_" plus the id and start at 0, so an unknown id reads
        // as not upgraded.
        int _current = PlayerPrefs.GetInt("upgrade_" + id);
        PlayerPrefs.SetInt("upgrade_" + id, _current);
        return _current;
    }
    public static void upgrade(string id, int value) {
        PlayerPrefs.SetInt("upgrade_" + id, value);
    }
    /*********************************************
    // stats
    **********************************************/
    public static int highestScore() {
        // Stats start at 0 on a fresh install. Each is stored under its own key, and the caller
        // decides whether a new value beats the old one.
        int _current = PlayerPrefs.GetInt("highestScore");
        PlayerPrefs.SetInt("highestScore", _current);
        return _current;
    }
    public static void highestScore(int value) {
        PlayerPrefs.SetInt("highestScore", value);
    }
    public static int longestRun() {
        int _current = PlayerPrefs.GetInt("longestRun");
        PlayerPrefs.SetInt("longestRun", _current);
        return _current;
    }
    public static void longestRun(int value) {
        PlayerPrefs.SetInt("longestRun", value);
    }
    public static int mostCherries() {
        int _current = PlayerPrefs.GetInt("mostCherries");
        PlayerPrefs.SetInt("mostCherries", _current);
        return _current;
    }
    public static void mostCherries(int value) {
        PlayerPrefs.SetInt("mostCherries", value);
    }
    public static int totalGames() {
        int _current = PlayerPrefs.GetInt("totalGames");
        PlayerPrefs.SetInt("totalGames", _current);
        return _current;
    }
    public static void totalGames(int value) {
        PlayerPrefs.SetInt("totalGames", value);
    }
    public static int totalDistance() {
        int _current = PlayerPrefs.GetInt("totalDistance");
        PlayerPrefs.SetInt("totalDistance", _current);
        return _current;
    }
    public static void totalDistance(int value) {
        PlayerPrefs.SetInt("totalDistance", value);
    }
    public static int totalCherries() {
        int _current = PlayerPrefs.GetInt("totalCherries");
        PlayerPrefs.SetInt("totalCherries", _current);
        return _current;
    }
    public static void totalCherries(int value) {
        PlayerPrefs.SetInt("totalCherries", value);
    }
    /*********************************************
    // multiple run record
    **********************************************/
    public static int distanceMultipleRuns() {
        // Totals across several runs are plain stored ints; adding to them is left to the caller.
        int _current = PlayerPrefs.GetInt("distanceMultipleRuns");
        PlayerPrefs.SetInt("distanceMultipleRuns", _current);
        return _current;
    }
    public static void distanceMultipleRuns(int value) {
        PlayerPrefs.SetInt("distanceMultipleRuns", value);
    }
    public static int cherriesMultipleRuns() {
        int _current = PlayerPrefs.GetInt("cherriesMultipleRuns");
        PlayerPrefs.SetInt("cherriesMultipleRuns", _current);
        return _current;
    }
    public static void cherriesMultipleRuns(int value) {
        PlayerPrefs.SetInt("cherriesMultipleRuns", value);
    }
    public static int greenCherriesMultipleRuns() {
        int _current = PlayerPrefs.GetInt("greenCherriesMultipleRuns");
        PlayerPrefs.SetInt("greenCherriesMultipleRuns", _current);
        return _current;
    }
    public static void greenCherriesMultipleRuns(int value) {
        PlayerPrefs.SetInt("greenCherriesMultipleRuns", value);
    }
    public static int magnetsMultipleRuns() {
        int _current = PlayerPrefs.GetInt("magnetsMultipleRuns");
        PlayerPrefs.SetInt("magnetsMultipleRuns", _current);
        return _current;
    }
    public static void magnetsMultipleRuns(int value) {
        PlayerPrefs.SetInt("magnetsMultipleRuns", value);
    }

    public static int flashesMultipleRuns() {
        int _current = PlayerPrefs.GetInt("flashesMultipleRuns");
        PlayerPrefs.SetInt("flashesMultipleRuns", _current);
        return _current;
    }
    public static void flashesMultipleRuns(int value) {
        PlayerPrefs.SetInt("flashesMultipleRuns", value);
    }
    public static int scoreMultipleRuns() {
        int _current = PlayerPrefs.GetInt("scoreMultipleRuns");
        PlayerPrefs.SetInt("scoreMultipleRuns", _current);
        return _current;
    }
    public static void scoreMultipleRuns(int value) {
        PlayerPrefs.SetInt("scoreMultipleRuns", value);
    }
    /*********************************************
    // goals passed
    **********************************************/
    public static bool passedGoal(string id) {
        // Goals are keyed "passedGoal_" plus the id and read as not passed until set.
        bool _bool = PlayerPrefsProxy.GetBool("passedGoal_" + id, false);
        PlayerPrefsProxy.SetBool("passedGoal_" + id, _bool);
        return _bool;
    }
    public static void passedGoal(string id, bool value) {
        // The flag is stored before the event is sent. Setting true again sends the event again,
        // because nothing here checks the old value.
        PlayerPrefsProxy.SetBool("passedGoal_" + id, value);
        if (value) {
            GoalsData.sendEvent(id);
        }
    }

    /*********************************************
    // Action completed
    **********************************************/
    public static bool actionCompleted(string id) {
        // This key has no underscore, so it is "actionCompleted" joined directly to the id.
        bool _bool = PlayerPrefsProxy.GetBool("actionCompleted" + id, false);
        PlayerPrefsProxy.SetBool("actionCompleted" + id, _bool);
        return _bool;
    }
    public static void actionCompleted(string id, bool value) {
        PlayerPrefsProxy.SetBool("actionCompleted" + id, value);
    }

    /*********************************************
    // nb app launches
    **********************************************/
    public static int appLaunchCounter() {
        // The stored key is "appLaunchCount", not the method name, so any other code reading this
        // value must use that key.
        int _current = PlayerPrefs.GetInt("appLaunchCount", 0);
        PlayerPrefs.SetInt("appLaunchCount", _current);
        return _current;
    }
    public static void appLaunchCounter(int value) {
        PlayerPrefs.SetInt("appLaunchCount", value);
    }

    /*********************************************
    // flurry unique
    **********************************************/
    public static bool flurryUnique(string id) {
        // The id is used as the whole key with no prefix, so it shares one namespace with every
        // other key here and can overwrite a setting that has the same name.
        bool _bool = PlayerPrefsProxy.GetBool(id, false);
        PlayerPrefsProxy.SetBool(id, _bool);
        return _bool;
    }
    public static void flurryUnique(string id, bool value) {
        PlayerPrefsProxy.SetBool(id, value);
    }

    /*********************************************
    // time form purchase
    **********************************************/

    public static float timePurchase() {
        // Floats also read as 0 when missing and are stored back on first read.
        float _current = PlayerPrefs.GetFloat("timePurchase");
        PlayerPrefs.SetFloat("timePurchase", _current);
        return _current;
    }
    public static void timePurchase(float value) {
        PlayerPrefs.SetFloat("timePurchase", value);
    }
    public static float timeFromFirstStart() {
        float _current = PlayerPrefs.GetFloat("timeFromFirstStart");
        PlayerPrefs.SetFloat("timeFromFirstStart", _current);
        return _current;
    }
    public static void timeFromFirstStart(float value) {
        PlayerPrefs.SetFloat("timeFromFirstStart", value);
    }


    /*********************************************
    // get id with ISO 639-1
    **********************************************/
    public static string getCountryId(SystemLanguage language) {
        // Despite the name, this maps the system language to a short language code.
        string id = string.Empty;

        switch (language) {
            case SystemLanguage.Afrikaans:          //Afrikaans	af
                id = "af";
                break;

            case SystemLanguage.Arabic:         //Arabic	ar
                id = "ar";
                break;

            case SystemLanguage.Basque:     //Basque	eu
                id = "eu";
                break;

            case SystemLanguage.Belarusian:     //Belarusian	be
                id = "be";
                break;

            case SystemLanguage.Bulgarian:      //Bulgarian	bg
                id = "bg";
                break;

            case SystemLanguage.Catalan:       //Catalan	ca
                id = "ca";
                break;

            // The comment mentions zh-hans, but the code returns the plain "zh".
            case SystemLanguage.Chinese:        //Chinese (simplified)	zh-hans
                id = "zh";
                break;

            case SystemLanguage.Czech:      //Czech	cs
                id = "cs";
                break;

            case SystemLanguage.Danish:     //Danish	da
                id = "da";
                break;

            case SystemLanguage.Dutch:      //Dutch	nl
                id = "nl";
                break;

            case SystemLanguage.English:        //English	en
                id = "en";
                break;

            case SystemLanguage.Estonian:       //Estonian	et
                id = "et";
                break;

            case SystemLanguage.Faroese:        //Faroese	fo
                id = "fo";
                break;

            case SystemLanguage.Finnish:        //Finnish	fi
                id = "fi";
                break;

            case SystemLanguage.French:     //French	fr
                id = "fr";
                break;

            case SystemLanguage.German:     //German	de


                id = "de";
                break;

            case SystemLanguage.Greek:      //Greek	el
                id = "el";
                break;

            case SystemLanguage.Hebrew:     //Hebrew	he
                id = "he";
                break;

            case SystemLanguage.Hungarian:      //Hungarian	hu
                id = "hu";
                break;

            case SystemLanguage.Icelandic:      //Icelandic	is
                id = "is";
                break;

            case SystemLanguage.Indonesian:     //Indonesian	id
                id = "id";
                break;

            case SystemLanguage.Italian:        //Italian	it
                id = "it";
                break;

            case SystemLanguage.Japanese:       //Japanese	ja
                id = "ja";
                break;

            case SystemLanguage.Korean:     //Korean	ko
                id = "ko";
                break;

            case SystemLanguage.Latvian:        // no info
                id = "lv";
                break;

            case SystemLanguage.Lithuanian:     //Lithuanian	lt
                id = "lt";
                break;

            case SystemLanguage.Norwegian:      //Norwegian	no
                id = "no";
                break;

            case SystemLanguage.Polish:     //Polish	pl
                id = "pl";
                break;

            case SystemLanguage.Portuguese:     //Portuguese	pt
                id = "pt";
                break;

            case SystemLanguage.Romanian:       //Romanian	ro
                id = "ro";
                break;

            case SystemLanguage.Russian:        //Russian	ru
                id = "ru";
                break;

            // SerboCroatian returns "sr", not the "sh" given in the comment.
            case SystemLanguage.SerboCroatian:      //Serbo-Croat	sh
                id = "sr";
                break;

            case SystemLanguage.Slovak:     //Slovak	sk
                id = "sk";
                break;

            case SystemLanguage.Slovenian:      //Slovenian	sl
                id = "sl";
                break;

            case SystemLanguage.Spanish:        //Spanish	es
                id = "es";
                break;

            case SystemLanguage.Swedish:        //Swedish	sv
                id = "sv";
                break;

            case SystemLanguage.Thai:       //Thai	th
                id = "th";
                break;

            case SystemLanguage.Turkish:        //Turkish	tr
                id = "tr";
                break;

            case SystemLanguage.Ukrainian:      //Ukrainian	uk
                id = "uk";
                break;

            // Unknown gives "none", while any language not listed falls to the default and becomes
            // "en".
            case SystemLanguage.Unknown:        //None of these
                id = "none";
                break;

            case SystemLanguage.Vietnamese:     //Vietnamese	vi
                id = "vi";
                break;

            default:
                id = "en";
                break;
        }

        return id;
    }


    /*********************************************
    // check payment
    **********************************************/
    public static bool adsRemoved() {
        // Ads count as not removed until a purchase stores true.
        bool _bool = PlayerPrefsProxy.GetBool("adsRemoved", false);
        PlayerPrefsProxy.SetBool("adsRemoved", _bool);
        return _bool;
    }
    public static void adsRemoved(bool val) {
        PlayerPrefsProxy.SetBool("adsRemoved", val);
    }

    public static int adOccurrence() {
        string key = "adOccurrence";
        int _current = PlayerPrefs.GetInt(key, 0);
        PlayerPrefs.SetInt(key, _current);
        return _current;
    }
    public static void adOccurrence(int val) {
        string key = "adOccurrence";
        PlayerPrefs.SetInt(key, val);
    }
    /// <summary>
    /// These two flags are static fields, not PlayerPrefs keys, so they reset to false on every app
    /// launch.
    /// </summary>
    public static bool DID_SHOW_FIRST_AD = false;
    public static bool SHOW_HOME_BUTTON_AD = false;
}

/*
 * Fills the end-of-race screen on Start. It shows GameController.cTime as mm:ss, stores it under
 * bTime when there is no record or it is lower, shows that best time and a price of 55 per second,
 * and sets GameController.isStop. On the first Update it activates the button group, marks the
 * level completed in PlayerPrefs and raises showAds one second later.
 */
namespace UnityStandardAssets.Vehicles.Car
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class GameEnd : MonoBehaviour
    {
        public static GameEnd Static;
        public float startBestTimeCount;
        public float TargetBestTimeCount;
        public float startTimeCount;
        public float TargettimeCount;
        private float toreachBestTime;
        private float toreachTime;
        public float ValueForBestTime;
        public float valueForTime;
        public Text finalTime;

        public Text bestTime;
        public Text priceText;

        public GameObject buttonGroup;
        void Start()
        {
            Static = this;
            FinalTime();
            buttonGroup.SetActive ( false );
            finalTime.text = "" + setTime(GameController.cTime);
            setBestTime(GameController.cTime);
            // setBestTime has just stored a time if none was, so the default of 100 is a fallback.
            bestTime.text = "" + setTime(PlayerPrefs.GetInt("bTime", 100));

            priceText.text = "" + GameController.cTime * 55;

            GameController.isStop = true;
        }

        /// <summary>
        /// With a stored 0 and a time of 75, 75 is saved; with a stored 60 and a time of 75, 60 is
        /// kept.
        /// </summary>
        void setBestTime(int Time)
        {
            int bTime = PlayerPrefs.GetInt("bTime", 0);
            // A stored 0 means no record yet; otherwise bTime is replaced only by a strictly lower time.
            if (bTime == 0 || Time <bTime)
            {
                PlayerPrefs.SetInt("bTime", Time);

            }
        }

        /// <summary>
        /// Splits whole seconds into minutes and seconds, so 125 gives "02:05"; minutes are not
        /// capped at 59.
        /// </summary>
        string setTime(int time)
        {
            int min = 0;
            int sec = 0;
            sec = time % 60;
            min = time / 60;
            return setFormate(min) + ":" + setFormate(sec);
        }

        string setFormate(int Time)
        {

            // Values above 9 are printed as they are, and 0 through 9 get a leading zero.
            if (Time > 9)
            {
                return "" + Time;

            }
            else
                return "0" + Time;
        }

        void Update()
        {

            // buttonGroup is set inactive in Start, so this runs on the first Update and only
            // again if something hides the group.
            if (!buttonGroup.activeSelf) { showButtons(); }

        }



        void FinalTime()
        {

            TargettimeCount = Ace_IngameUiControl.Static.currentRaceTime;
            toreachTime = TargettimeCount;

        }

        void showButtons()
        {
            buttonGroup.SetActive(true);
            PlayerPrefs.SetInt(Application.loadedLevelName, 1);
            Invoke("lateShow", 1f);
        }

        private void lateShow()
        {
            if (showAds != null)
            {
                showAds.Invoke(null, null);
            }
        }
        public static EventHandler showAds;
    }
}

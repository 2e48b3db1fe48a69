/*
 * Scene-level GUI controller for the slot game that opens windows and messages from prefabs
 * assigned in the Inspector. Popup windows go through the inherited ShowPopUp. Message prefabs go
 * through ShowMessage, for timed messages with a completion callback, or through
 * ShowMessageWithYesNoCloseButton, for messages with yes, cancel and no callbacks. Awake keeps the
 * first instance in the static Instance field, through which other code reaches these methods, and
 * destroys any later copy. Jackpot messages pick one of three prefabs by JackPotType.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Mirelix
{
    public class SlotGuiController : GuiController
    {
        [Header("Popup prefabs", order = 1)]
        [SerializeField]
        PopUpsController MainMenuWindowPrefab;
        [SerializeField]
        PopUpsController SettingsWindowPrefab;
        [SerializeField]
        PopUpsController LevelXPWindowPrefab;
        [SerializeField]
        WarningMessController LevelUpCongratulationPrefab;
        [SerializeField]
        WarningMessController AboutPrefab;
        [SerializeField]
        WarningMessController BigDealPrefab;
        [SerializeField]
        WarningMessController BigWinPrefab;
        [SerializeField]
        WarningMessController DailyRewardPrefab;

        [SerializeField]
        PopUpsController ShopWindowPrefab;

        [Space(8)]
        [SerializeField]
        WarningMessController MiniJackpotPrefab;
        [SerializeField]
        WarningMessController MaxiJackpotPrefab;
        [SerializeField]
        WarningMessController MegaJackpotPrefab;

        // Это singleton GUI контроллер. На сцене может находится лишь один экземпляр этого класса
        public static SlotGuiController Instance = null;

        /// <summary>
        /// A second controller destroys its own GameObject and returns early, so Instance keeps
        /// pointing at the first one and the frame rate is set only once.
        /// </summary>
        private void Awake()
        {
            // проверка GUI контроллера на singleton
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }
            Instance = this;
            // Caps the frame rate at 35 frames per second for the whole application, not only this
            // scene.
            Application.targetFrameRate = 35;
        }

        protected override void Start()
        {
            base.Start();
        }

        #region GUI controllers


        public void ShowMainMenu()
        {


            ShowPopUp(MainMenuWindowPrefab);
        }

        public void ShowSettings()
        {
            ShowPopUp(SettingsWindowPrefab);
        }

        public void ShowShop()
        {
            ShowPopUp(ShopWindowPrefab);
        }

        internal void ShowRateUs()
        {
            
          
        }

        #endregion

        #region External

        internal void ShowLevelXP(float xp)
        {
            // открываем окно уровня опыта
             LevelXPController levelXpController = ShowPopUp(LevelXPWindowPrefab).GetComponent<LevelXPController>();
            // если контроллер окна определен, то зададим значение опыта в этом окне
             if (levelXpController)
            {
                // The "00.0" format pads to at least two integer digits and keeps one decimal, for
                // example 7.26 becomes "07.3" and 123.44 becomes "123.4".
                levelXpController.XPValue.text = xp.ToString("00.0");              
            }
        }


        internal void ShowMessageLevelUpCongratulation(string caption, string message, System.Action yesCallBack, System.Action cancelCallBack, System.Action noCallBack)
        {
            ShowMessageWithYesNoCloseButton(LevelUpCongratulationPrefab, caption, message, yesCallBack, cancelCallBack, noCallBack);
        }

        internal void ShowMessageAbout(string caption, string message, System.Action yesCallBack, System.Action cancelCallBack, System.Action noCallBack)
        {
            ShowMessageWithYesNoCloseButton(AboutPrefab, caption, message, yesCallBack, cancelCallBack, noCallBack);
        }

        internal void ShowMessageBigDeal(string caption, string message, System.Action yesCallBack, System.Action cancelCallBack, System.Action noCallBack)
        {
            ShowMessageWithYesNoCloseButton(BigDealPrefab, caption, message, yesCallBack, cancelCallBack, noCallBack);
        }

        internal void ShowMessageBigWin(string caption, string message, float showTime, System.Action completeCallBack)
        {
            ShowMessage(BigWinPrefab, caption, message, showTime, completeCallBack);
        }

        internal void ShowMessageDailyReward(string caption, string message, float showTime, System.Action completeCallBack)
        {
            ShowMessage(DailyRewardPrefab, caption, message, showTime, completeCallBack);
        }
        internal void ShowMessageJackpot(float showTime, string message, JackPotType jackPotType, System.Action completeCallBack)
        {
            // Timed jackpot messages pass an empty caption. None skips the message but still calls
            // completeCallBack so the caller's sequence continues, while an undefined enum value
            // neither shows a message nor calls back.
            switch (jackPotType)
            {
                case JackPotType.None:
                    if (completeCallBack != null) completeCallBack();
                    break;
                case JackPotType.Mini:
                    ShowMessage(MiniJackpotPrefab, "", message, showTime, completeCallBack);
                    break;
                case JackPotType.Maxi:
                    ShowMessage(MaxiJackpotPrefab, "", message, showTime, completeCallBack);
                    break;
                case JackPotType.Mega:
                    ShowMessage(MegaJackpotPrefab, "", message, showTime, completeCallBack);
                    break;
                default:
                    break;
            }
        }

        internal void ShowMessageJackpot(string message, JackPotType jackPotType)
        {
            // This overload shows the jackpot through the button variant with no callbacks, so
            // closing it reports nothing back; None and undefined values show nothing.
            switch (jackPotType)
            {
                case JackPotType.Mini:
                    ShowMessageWithYesNoCloseButton(MiniJackpotPrefab, "", message, null, null, null);
                    break;
                case JackPotType.Maxi:
                    ShowMessageWithYesNoCloseButton(MaxiJackpotPrefab, "", message, null, null, null);
                    break;
                case JackPotType.Mega:
                    ShowMessageWithYesNoCloseButton(MegaJackpotPrefab, "", message, null, null, null);
                    break;
                case JackPotType.None:
                    break;
                default:
                    break;
            }
        }

        #endregion

    }
}

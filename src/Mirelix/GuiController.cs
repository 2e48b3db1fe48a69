using System;
using UnityEngine;

namespace Mirelix
{
    /// <summary>
    /// Base GUI controller: opens popup windows and messages as copies of their prefabs, under this object.
    /// </summary>
    public class GuiController : MonoBehaviour
    {
        protected virtual void Start()
        {
        }

        public PopUpsController ShowPopUp(PopUpsController popUpPrefab)
        {
            return Open(popUpPrefab);
        }

        // An active copy of the prefab under this object.
        T Open<T>(T prefab) where T : Component
        {
            T copy = Instantiate(prefab, transform);
            copy.gameObject.SetActive(true);
            return copy;
        }

        // Timed message: closes itself after showTime, then runs completeCallBack.
        public WarningMessController ShowMessage(WarningMessController messPrefab, string caption, string message, float showTime, Action completeCallBack)
        {
            WarningMessController mess = Open(messPrefab);
            mess.ShowMessage(caption, message, showTime, completeCallBack);
            return mess;
        }

        // Message that waits for its yes, cancel or no button and runs that button's callback.
        public WarningMessController ShowMessageWithYesNoCloseButton(WarningMessController messPrefab, string caption, string message, Action yesCallBack, Action cancelCallBack, Action noCallBack)
        {
            WarningMessController mess = Open(messPrefab);
            mess.ShowMessage(caption, message, yesCallBack, cancelCallBack, noCallBack);
            return mess;
        }
    }
}

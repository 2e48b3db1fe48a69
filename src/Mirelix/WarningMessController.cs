using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    /// <summary>
    /// A message window with a caption and a message; it closes itself after its show time or when one of its
    /// yes, cancel or no buttons is pressed, and then runs that callback.
    /// </summary>
    public class WarningMessController : MonoBehaviour
    {
        public Text caption;
        public Text message;
        private Action yesCallBack;
        private Action cancelCallBack;
        private Action noCallBack;

        public void ShowMessage(string caption, string message, float showTime, Action completeCallBack)
        {
            SetText(caption, message);
            StartCoroutine(CloseAfter(showTime, completeCallBack));
        }

        public void ShowMessage(string caption, string message, Action yesCallBack, Action cancelCallBack, Action noCallBack)
        {
            SetText(caption, message);
            this.yesCallBack = yesCallBack;
            this.cancelCallBack = cancelCallBack;
            this.noCallBack = noCallBack;
        }

        public void YesButton_Click()
        {
            Close(yesCallBack);
        }

        public void CancelButton_Click()
        {
            Close(cancelCallBack);
        }

        public void NoButton_Click()
        {
            Close(noCallBack);
        }

        private void SetText(string caption, string message)
        {
            if (this.caption) this.caption.text = caption;
            if (this.message) this.message.text = message;
        }

        IEnumerator CloseAfter(float showTime, Action completeCallBack)
        {
            yield return new WaitForSeconds(showTime);
            Close(completeCallBack);
        }

        private void Close(Action callBack)
        {
            Destroy(gameObject);
            if (callBack != null) callBack();
        }
    }
}

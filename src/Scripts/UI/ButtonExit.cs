/*
 * Exit button of the pause menu; a click quits the application, which has no effect when running
 * inside the Unity editor.
 */
using UnityEngine;
using UnityEngine.UI;
using Scripts.Common.UI;

namespace Scripts.UI
{
    public class ButtonExit : Button
    {
        private PauseScreenHandler handler;
        
        private void Start()
        {
            if(GameObject.FindGameObjectsWithTag("UI") != null)
            {
                handler = GameObject.FindGameObjectWithTag("UI").GetComponent<PauseScreenHandler>();
            }
        }
        public override void OnClick()
        {
            Application.Quit();
        }
    }
}

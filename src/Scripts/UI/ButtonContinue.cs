/*
 * Continue button of the pause menu: a click plays a random press sound, then toggles the
 * PauseScreenHandler found in Start on the object tagged "UI", closing the open menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Scripts.Audio;
using Scripts.Common.UI;

namespace Scripts.UI
{
    public class ButtonContinue : Button
    {
        public AudioManager buttonPressSound;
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
            buttonPressSound.PlayRandomSound();
            handler.ToggleUI();
        }
    }
}

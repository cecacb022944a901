/*
 * Shows and hides the pause menu object tagged "PauseMenuUI" in response to input from the shared
 * input manager. Start resolves the input instance and reuses the scene's tagged EventSystem, or
 * spawns one from eventSystemPrefab that persists across scene loads. It then hides the menu and
 * marks the first button activated and selected. Update and the public ToggleUI, which
 * ButtonContinue also calls, flip menuActivated and the menu's visibility together.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Scripts.InputManager.Abstract;
using Scripts.Common.UI;

namespace Scripts.UI
{
    public class PauseScreenHandler : MonoBehaviour
    {
        public GameObject eventSystemPrefab;
        public I_InputManager input;
        public GameObject[] buttons;
        private bool menuActivated;
        private GameObject pauseMenuUI;
        private GameObject activeSelection;
        private int currentButtonIndex;
        private bool selectedNewButton;
        private EventSystem eventSys;

        private void Start()
        {
            input = Abstract_InputManager.instance;

            if (GameObject.FindGameObjectWithTag("EventSystem") != null)
            {
                eventSys = GameObject.FindGameObjectWithTag("EventSystem").GetComponent<EventSystem>();
            }
            if(eventSys == null)
            {
                var eventSystemObject = Instantiate(eventSystemPrefab);
                DontDestroyOnLoad(eventSystemObject);
                eventSys = eventSystemObject.GetComponent<EventSystem>();
            }

            pauseMenuUI = GameObject.FindGameObjectWithTag("PauseMenuUI");
            pauseMenuUI.SetActive(false);

            if (buttons.Length <= 0 || eventSys == null || pauseMenuUI == null)
            {
                Debug.LogError("No buttons found for PauseMenu (PauseScreenHandler)");
                return;
            }
            
            // currentButtonIndex starts at 0, so the first entry of buttons is the initial
            // selection.
            buttons[currentButtonIndex].GetComponent<Button>().SetActivated(true);
            eventSys.SetSelectedGameObject(buttons[currentButtonIndex]);
        }

        private void Update()
        {
            if (input.GetButtonDown(InputAction.Menu))
            {
                ToggleUI();

                if(menuActivated == true)
                {
                    // Selecting again on each opening gives EventSystem navigation a focused
                    // button whenever the menu appears.
                    eventSys.SetSelectedGameObject(buttons[currentButtonIndex]);
                }
            }
            // Run closes an open menu; since this check follows the Menu check, pressing both in
            // one frame opens the menu and then closes it.
            if (menuActivated == true && input.GetButtonDown(InputAction.Run))
            {
                ToggleUI();
            }
        }

        public void ToggleUI()
        {
            this.menuActivated = !menuActivated;
            pauseMenuUI.SetActive(menuActivated);
        }
    }
}

/*
 * Loads the race, garage or menu loading scene by name, each time first restoring Time.timeScale
 * to 1, and loads the race scene when UiMaster raises onStartGame. It keeps one static instance,
 * and its event handler is attached only while it is enabled.
 */
using Assets.Source.UI.Master;
using Assets.Source.Utilities;
using UnityEngine.SceneManagement;

namespace Assets.Source.Game.Scenes
{
    public class ScenesMaster : UnityEngine.MonoBehaviour, IMessaging, ISingleton
    {
        public static ScenesMaster instance;

        public void Awake() {
            singleton();
        }

        public void OnEnable() {
            subscribe();
        }

        public void OnDisable() {
            unsubscribe();
        }

        #region Public Methods

        public void loadRaceScene()
        {
            // timeScale is global and survives scene loads, so a paused value of 0 would otherwise
            // freeze the next scene.
            UnityEngine.Time.timeScale = 1;
            SceneManager.LoadScene("loadingRace");
        }

        public void loadGarageScene()
        {
            UnityEngine.Time.timeScale = 1;
            SceneManager.LoadScene("loadingGarage");
        }

        public void loadMenuScene()
        {
            UnityEngine.Time.timeScale = 1;
            SceneManager.LoadScene("loadingMenu");
        }
        
        #endregion

        #region Manager methods
        public void singleton()
        {
            if (instance != null) {
                DestroyImmediate(gameObject);
                return;
            }

            instance = this;
        }

        public void subscribe() {
            UiMaster.onStartGame += loadRaceScene;
        }

        public void unsubscribe() {
            UiMaster.onStartGame -= loadRaceScene;
        }
        #endregion
    }
}

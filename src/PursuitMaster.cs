/*
 * Runs a police chase meter for races with pursuit enabled. Every changeTime seconds it compares
 * the track speed with the player car's top speed scaled by the difficulty percentage. It lowers
 * currentValue when the track is slower and raises it otherwise. The pursuit is won at 100, and
 * police contact with the player ends the game. The value also drives siren volume, this object's
 * z position and a clamped slider, and InitMaster waits until RaceMaster has a player car.
 */
using UnityEngine;

using Assets.Source.DataControl.GameData;
using Assets.Source.UI;
using Assets.Source.Game.Race;
using UnityEngine.UI;

public class PursuitMaster : MonoBehaviour
{
    public Slider pursuitSlider;
    public Text gameoverText;
    public Image gameoverImage;
    public float startValue = 50f;
    public float changeStep = 0.1f;    // скорость расчета (общая?)
    public float changeTime = 0.1f;

    bool initialized = false;
    float maxCarSpeed;
    float _changeTimer;
    float currentValue;
    float _speedMultiplier;

    private AudioSource policeSound;

	void Start ()
    {
        // A policePursuit setting of zero deactivates the whole object, so Update never runs.
        if (GameDataContainer.instance.policePursuit == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.pursuitSlider.gameObject.SetActive(true);
        }

        currentValue = startValue;
	}
	
	void Update ()
    {
        // The timer starts at zero and is reset only after initialisation, so InitMaster is
        // retried every frame until a player car exists.
        _changeTimer -= Time.deltaTime;
        if (_changeTimer > 0)
            return;
        
        if (!initialized)
        {
            InitMaster();
        }
        else    // сравниваем макс. скорости
        {
            // Volume falls as currentValue rises, so a value of 30 gives volume 0.7.
            policeSound.volume = 1.0f - currentValue / 100.0f;

            if (currentValue >= 100f)
            {
                this.WinPursuit();
            }

            if (GameDataContainer.instance.tilesMoveSpeed < maxCarSpeed * _speedMultiplier)
            {
                currentValue -= changeStep;
            }
            else
            {
                currentValue += changeStep;
            }

            _changeTimer = changeTime;
        }

        // Maps 0–100 onto z from 5 down to 0. For example, a value of 40 gives z 3.
        this.transform.position = new Vector3(0, 0, 5 - (currentValue / 100.0f) * 5);
           
        if (currentValue > 100)
        {
            pursuitSlider.value = 100;
        }
        else if (currentValue < 0)
        {
            pursuitSlider.value = 0;
        }
        else 
        {
            pursuitSlider.value = currentValue;
        }
	}

    void InitMaster()   //инициализируем
    {
        if (RaceMaster.instance.playerCarReference != null)     // сохраняем max. скорость игрока
        {
            maxCarSpeed = RaceMaster.instance.playerCarReference.carSpecs.speed;
            initialized = true;
            // The difficulty's integer value is read as a percentage, so 80 gives a 0.8 multiplier
            // on the player's top speed.
            _speedMultiplier = (int)GameDataContainer.instance.pursuitDifficulty / 100.0f;
            policeSound = GetComponent<AudioSource>();
            policeSound.Play();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerVehicleTag")
        {
            gameoverText.gameObject.SetActive(false);

            gameoverImage.gameObject.SetActive(true);
            policeSound.Stop();
            RaceMaster.instance.GameOverNow();
        }
    }
    
    void WinPursuit()
    {
        policeSound.Stop();
        gameoverText.text = "      FLED!      ";
        RaceMaster.instance.pursuitIsWin = true;
        RaceMaster.instance.IsGameOn = false;
    }
}

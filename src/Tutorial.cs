using UnityEngine;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour {

    public string[] tutorialMessages;
    public TextMesh tutorialText;
    public GameObject highlighter;
    public int index = 0;
    public GameObject arrow;
    public Material highlighterMat2; // set in inspector
    public bool speaking = false;
    private float fade = 1;
    private float oldTimeScale;

    void Awake()
    {
        if (PlayerPrefs.GetInt("TutorialEnabled") == -1)
            tutorialMessages = new string[0];

        if (!PlayerPrefs.HasKey("TutorialLastStep") || PlayerPrefs.GetString("TutorialLastStep") == "failed")
        {
            PlayerPrefs.SetString("TutorialLastStep", "Began Tutorial");
            string id = Mixpanel.DistinctID;
            Dictionary<string, object> props = new Dictionary<string, object>();
            props.Add("Tutorial Last Step", PlayerPrefs.GetString("TutorialLastStep"));
            Mixpanel.SendPeople(id, props);
            PlayerPrefs.Save();
        }
    }
    void Start()
    {
        if (tutorialMessages.Length == 0)
        {
            TowerPlacement.Instance.canUpgrade = false;
            Debug.Log(TowerPlacement.Instance.canUpgrade = false);
            NextMessage();
            highlighter.SetActive(false);
            arrow.SetActive(false);
            return;
        }
        highlighter.transform.localScale = new Vector3((Screen.width /(Screen.height *1f))*9f/4, highlighter.transform.localScale.y, highlighter.transform.localScale.z);
        tutorialText.text = tutorialMessages[0];


    }

    void Update()
    {
        if (UniversalInput.press)
        {
            if (speaking || index == 4)
            {
                ShutUpCasey();

                ControlPanelViewController.SetTimeScale();

                if (index == 4) NextMessage();
            }
        }
        if (highlighter == null) return;
        if (fade < 1 && fade > 0)
        {
            fade -= Time.deltaTime;
            highlighter.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, fade));
            arrow.GetComponent<Renderer>().material.color = new Color(0.5f, 0.5f, 0.5f, fade*3);
        }
        else if (fade < 0)
        {
            fade = 0;
            highlighter.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0f));
        }
        else if (fade < 1.3 && fade > 1)
        {
            fade += Time.deltaTime;
            highlighter.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, fade - 1));
        }
        else if (fade < 2.3f && fade > 2)
        {
            fade -= Time.deltaTime;
            highlighter.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, fade - 2));
        }
        else if (fade < 2 && fade > 1.5)
        {
            fade = 0f;
            highlighter.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0f));
        }
    }

    public void Speak(string message)
    {
        transform.localPosition = new Vector3(0.53f, 0.44f, 0.5f);
        tutorialText.text = message;
        speaking = true;
        oldTimeScale = Time.timeScale;
        Time.timeScale = 0;
        highlighter.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.2f));
    }

    public void ShutUpCasey()
    {
        TowerPlacement.Instance.canUpgrade = true;
        transform.localPosition = new Vector3(0.53f, 0.44f, -2f);
        speaking = false;
        Time.timeScale = oldTimeScale;
        highlighter.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0f));
    }
    public void NextMessage()
    {
        index++;
        if (index >= tutorialMessages.Length)
        {
            if(transform.FindChild("TowerUnlockDummy")) Destroy(transform.FindChild("TowerUnlockDummy").gameObject);
            transform.localPosition = new Vector3(0.53f, 0.44f, -2f);
        }
        else
        {
            tutorialText.text = tutorialMessages[index].Replace("coins", "<color=#f7d23c>coins</color>");
            switch (index)
            {
                case 1:
                    fade = highlighter.GetComponent<Renderer>().material.GetColor("_TintColor").a;
                    break;
                case 2:
                    highlighter.transform.Rotate(0, 0, 180);
                    highlighter.transform.localScale = new Vector3(highlighter.transform.localScale.x, 3.5f, highlighter.transform.localScale.z);
                    highlighter.GetComponent<Renderer>().material = highlighterMat2;
                    fade = 1.01f;
                    break;
                case 3:
                    fade = 2.28f;
                    break;
                case 4:
                    highlighter.transform.Rotate(0, 0, 180);
                    highlighter.transform.localScale = new Vector3(highlighter.transform.localScale.x, 3.5f, highlighter.transform.localScale.z);
                    highlighter.GetComponent<Renderer>().material = highlighterMat2;
                    fade = 1.01f;
                    break;
                default:
                    break;
            }
        }
    }
}

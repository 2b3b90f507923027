/*
 * One selectable well entry: a name label, a 3D model rendered into a UITexture, a status label, a
 * countdown label and an intro popup. Intro data passed to SetIntroInfo is only stored, and it
 * reaches the popup when the intro button is clicked. The main panel drives the entry through
 * SetState, UpdateTime, ShowModel and DestoryModel.
 */
using Interface.Base;
using Battle;

using UnityEngine;

public class TheWellOfEtemityItem : PopContainer
{
    UITexture model;
    UILabel label;
    UIButton btnShowIntro;

    GameObject labelGo1;
    GameObject labelGo2;

    UILabel openLabel1;
    UILabel openLabel2;
    UISprite timeIcon;

    TheWellOfEtemityIntro intro;

    /// <summary>
    /// The name is kept only in the label's text.
    /// </summary>
    public string Name
    {
        get
        {
            return label.text;
        }
        set
        {
            label.text = value;
        }
    }

    void Awake()
    {
        label = Find<UILabel>("txt_name");
        model = Find<UITexture>("model");
        btnShowIntro = Find<UIButton>("btn_intro");
        labelGo1 = Find("LabelBg");
        openLabel1 = GameUITools.FindChild<UILabel>(labelGo1, "OpenLabel");
        labelGo2 = Find("LabelBg2");
        openLabel2 = GameUITools.FindChild<UILabel>(labelGo2, "OpenLabel2");
        timeIcon = GameUITools.FindChild<UISprite>(labelGo2, "TimeIcon");
        // The intro popup is a child object and starts hidden.
        intro = Find<TheWellOfEtemityIntro>("intro");
        intro.Show(false);
        btnShowIntro = Find<UIButton>("btn_intro");
        UIEventListener.Get(btnShowIntro.gameObject).onClick = OnClickIntro;
    }

    private void OnClickIntro(GameObject go)
    {
        intro.Show(true);
        intro.SetInfo(Name, openInfo, tips, items);
    }
    string tips;
    string openInfo;
    int[] items;
    public void SetIntroInfo(string introName, string open_info, string tips, int[] items)
    {
        this.tips = tips;
        this.openInfo = open_info;
        this.items = items;
    }

    /// <summary>
    /// An open entry with time left shows "准备中", and an open entry without time left hides the
    /// label. A closed entry shows "未开放" in colour 1.
    /// </summary>
    public void SetState(bool isOpen, bool isLeftTime = false)
    {
        if (isOpen)
        {
            if (isLeftTime)
            {
                labelGo1.SetActive(true);
                openLabel1.text = "准备中";
                openLabel1.color = TheWellOfEtemityConst.fontColors[2];
            }
            else
            {
                labelGo1.SetActive(false);
            }
        }
        else
        {
            labelGo1.SetActive(true);
            openLabel1.text = "未开放";
            openLabel1.color = TheWellOfEtemityConst.fontColors[1];
        }
    }

    public void UpdateTime(int timeLeft, string openMsg = null)
    {
        // A non-null openMsg replaces the countdown and hides the clock icon.
        if (openMsg != null)
        {
            timeIcon.gameObject.SetActive(false);
            openLabel2.text = openMsg;
            openLabel2.color = TheWellOfEtemityConst.fontColors[1];
            return;
        }
        if (timeLeft > 0)
        {
            timeIcon.gameObject.SetActive(true);
            // Seconds become minutes plus two-digit seconds, so 125 gives "2:05".
            long minute = timeLeft / 60;
            long second = timeLeft % 60;
            openLabel2.text = minute + ":" + second.ToString("00");
            openLabel2.color = TheWellOfEtemityConst.fontColors[1];
        }
        else
        {
            timeIcon.gameObject.SetActive(false);
            openLabel2.text = "限时开启";
            openLabel2.color = TheWellOfEtemityConst.fontColors[0];
        }
    }

    public void ShowModel(int modelId, Vector3 pos, Vector3 rot, bool isBlack)
    {
        if (isBlack)
        {
            model.color = Color.black;
        }
        else
        {
            model.color = Color.white;
        }
        // The callback receives the loaded model. For a black model, its Animator speed is set to
        // 0 so it stays still.
        Singleton<UIModelDisplay>.inst.Show(model, modelId, pos, rot, "CommonState.idle", o =>
        {
            if (isBlack)
            {
                o.GetComponent<Animator>().speed = 0;
            }
        }, false);
    }

    MaterialCache materialCache;

    public void DestoryModel()
    {
        Singleton<UIModelDisplay>.inst.Destroy(model, (go) =>
        {
        });
    }

    /// <summary>
    /// Swaps each renderer's material for a fresh copy built from the same shader and properties,
    /// keeping the originals. ReturnGameObject puts the originals back only for the GameObject the
    /// cache was built from, and reports whether it did.
    /// </summary>
    class MaterialCache
    {
        public Renderer[] mrs;
        public Material[] originMaterials;
        public GameObject go;
        public MaterialCache(GameObject go)
        {
            mrs = go.GetComponentsInChildren<Renderer>();
            originMaterials = new Material[mrs.Length];
            for (int i = mrs.Length - 1; i >= 0; i--)
            {
                originMaterials[i] = mrs[i].material;
                mrs[i].material = new Material(originMaterials[i].shader);
                mrs[i].material.CopyPropertiesFromMaterial(originMaterials[i]);
            }
            this.go = go;
        }

        public bool ReturnGameObject(GameObject go)
        {
            if (go != this.go) return false;
            for (int i = mrs.Length - 1; i >= 0; i--)
            {
                mrs[i].material = originMaterials[i];
            }
            return true;
        }
    }
}

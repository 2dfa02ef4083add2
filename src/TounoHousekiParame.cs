using UnityEngine;

public class TounoHousekiParame : MonoBehaviour {

    public TounoHousekiParame(){}

	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Only contentID 2 gets text, and every other ID gets empty strings. backColor is always 0
	/// here, where 0 is blue and 1 is red.
	/// </summary>
	void setSkillStrData( SkillParame skillData )
	{
		int num = 0;//0:blue,1:red
		int conID = skillData.contentID;
		string name = string.Empty;
		string setumei = string.Empty;
		string prame = string.Empty;
		string zyouken = string.Empty;

        switch (conID)
        {
		case 2: {
			name = "階段";
			setumei = "階段の登る速度が増加";
				break;
		}
        }

		skillData.backColor = num;
		skillData.name = name;
		skillData.setumei = setumei;
		skillData.prmae = prame;
		skillData.zyouken = zyouken;
	}

	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装備アイテムリスト: a row per item held, in the order they were gained, with its icon, name and
/// text from KakeraParameMane.getData.
/// </summary>
public class ListKakeraContentMane : ExtendsListContentMane
{
	public KakeraParameMane kakeraParaMana;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;

	KakeraListContent[] lc;

	public override void setContentList(GameObject[] contentList)
	{
		this.contentList = contentList;
		lc = new KakeraListContent[contentList.Length];
		for (int i = 0; i < contentList.Length; i++)
		{
			lc[i] = contentList[i].GetComponent<KakeraListContent>();
		}
		uiScrollC.setItemTimes(kakeraParaMana.getItemTimes() - 1);
	}

	// The list follows the items gained since it was last shown.
	public void OnEnable()
	{
		if (contentList != null)
		{
			uiScrollC.setItemTimes(kakeraParaMana.getItemTimes() - 1);
		}
	}

	public override void itemUpdate(GameObject content, int listID, int num)
	{
		ItemParame t = kakeraParaMana.getData(num);
		lc[listID].imageIcon.sprite = skillTounokakeraGraMane.item[t.itemID];
		lc[listID].textName.text = t.name;
		lc[listID].textSetumei.text = t.setumei + "\n" + t.prmae;
	}
}

using UnityEngine;
using UnityEngine.UI;

public class ExtendsListContentMane : MonoBehaviour {

    public MainGame mainC;
    public UIScroll uiScrollC;

    protected GameObject[] contentList;

    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Empty hooks for subclasses to override. Calling them on this base class does nothing.
    /// </summary>
    public virtual void setContentList(GameObject[] contentList)
    {
        
    }

    public virtual void itemUpdate(GameObject content, int listID, int num)
    {
        
    }
}

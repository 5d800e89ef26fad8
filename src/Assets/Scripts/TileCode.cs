/*
 * TileCode marks a board square. Its occupied flag is set and cleared by world objects, GeneralUI
 * switches its material to show reach or movement, and a click sends it to GeneralUI as the
 * target. Start must run before HighLight or ResetColour.
 */
using UnityEngine;

public class TileCode : MonoBehaviour
{
    public GameObject UIControl;
    public bool occupied;
    Material BaseMat;
    public Material MoveMat;
    public Material RangeMat;
    Renderer render;


    // Start is called before the first frame update
    void Start()
    {
        render = gameObject.GetComponent<Renderer>();
        this.BaseMat = render.material;
        // Copies keep colour edits off the shared material assets. The move colour has the base
        // colour subtracted, and the range colour is doubled, component by component.
        this.MoveMat = new Material(MoveMat);
        this.RangeMat = new Material(RangeMat);
        this.MoveMat.color -= BaseMat.color;
        this.RangeMat.color += RangeMat.color;
        this.ResetColour();
    }

    public void HighLight(bool move)
    {
        // true marks a tile in movement range; false marks one within reach.
        if (move)
        {
            this.render.material = MoveMat;
        }
        else
        {
            this.render.material = RangeMat;
        }
    }

    public void ResetColour()
    {
        this.render.material = BaseMat;
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        UIControl.GetComponent<GeneralUI>().Select(this.gameObject);
    }
}

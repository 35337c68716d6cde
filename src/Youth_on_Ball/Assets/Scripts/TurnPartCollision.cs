/*
 * When Ball_1 enters this trigger, tells the main part's GlassTubeEdgeController which edge was
 * entered. The edge is chosen by this object's own tag, GlassEdgeMain or GlassEdgeSecond.
 */
using UnityEngine;

public class TurnPartCollision : MonoBehaviour {
    public GameObject MainPart;
    GlassTubeEdgeController gsObj;
    void Start()
    {
        gsObj = MainPart.GetComponent<GlassTubeEdgeController>();
    }

	void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Ball_1" && this.gameObject.tag == "GlassEdgeMain")
        {
            gsObj.side = "main";
        }

        if (col.gameObject.tag == "Ball_1" && this.gameObject.tag == "GlassEdgeSecond")
        {
            gsObj.side = "second";
        }
        
    }
}

/*
 * Base for power-up buttons. Each frame it uses the Sprites/Default shader when the subclass's
 * IsActive returns true and Sprites/Diffuse otherwise. It also writes "x" plus GetCountText into
 * the CostText child. A click calls Activate.
 */
using UnityEngine;

public abstract class PowerUpBtn : UIElement {

	
    // Use this for initialization
    void Start () 
    {
        base.Start();
        GetComponent<Renderer>().material.mainTexture = icon;
    }

    protected void Update()
    {
        base.Update();
        if (IsActive())
            GetComponent<Renderer>().material.shader = Shader.Find("Sprites/Default");
        else
            GetComponent<Renderer>().material.shader = Shader.Find("Sprites/Diffuse");
  
        transform.FindChild("CostText").GetComponent<TextMesh>().text = "x" + GetCountText();
    }

    public override void OnClicked(Vector3 worldPosition)
    {
        Activate();
    }

    public abstract void Activate();

    public abstract bool IsActive();

    public abstract int GetCountText();
}

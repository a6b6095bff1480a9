/*
 * A hole ground piece with the fixed model name "Hole" that does nothing on collision.
 */
using UnityEngine;

public class ObstacleHole : GroundBase
{

    public ObstacleHole() { }

    protected string GetModelNameUnity()
    {
        return "Hole";
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    

    public override void OnCollisionRegister(Collision collision)
    {


    }

}

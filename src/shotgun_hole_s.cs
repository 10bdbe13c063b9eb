/*
 * Keeps a hole decal for time_life physics steps, then lowers its mesh colour's alpha by 0.03 a
 * step. It destroys the decal once alpha drops below 0, which from 1 takes 34 steps.
 */
using UnityEngine;

public class shotgun_hole_s : MonoBehaviour
{
  public GameObject mesh;
    public int time_life = 100;
    private Renderer mesh_rend;
    private int rel;
    private float alpha = 1;

    // Use this for initialization
    void Start()
    {
        mesh_rend = mesh.GetComponent<Renderer>();
    }

    void FixedUpdate()
    {
        rel++;
        if (rel > time_life)
        {
            alpha -= 0.03f;
            mesh_rend.material.SetColor("_Color", new Color(1, 1, 1, alpha));

            if (alpha < 0)
            {
                Destroy(gameObject);
            }
        }
    }
}

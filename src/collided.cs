using UnityEngine;

public class collided : MonoBehaviour
{
    public Material shader;
    public Renderer mesh;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
  
    {
        // Renderer.material gives this renderer its own instance, so only this mesh turns blue, on
        // every trigger entry.
        Material newMat = mesh.material;
        newMat.color = Color.blue;
        mesh.material = newMat;
   
    }
 
  
    
}

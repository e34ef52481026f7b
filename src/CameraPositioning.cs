using UnityEngine;

public class CameraPositioning : MonoBehaviour
{

    [SerializeField]
    private float radius;
    [SerializeField]
    private float minSize;

    // Start is called before the first frame update
    void Start()
    {
        refreshPosition();
    }

    void refreshPosition () {

        Camera.main.orthographicSize = Mathf.Max(radius / Camera.main.aspect, minSize);

    }
}

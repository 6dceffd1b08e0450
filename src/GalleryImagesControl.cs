using UnityEngine;

/// <summary>
/// Holds gallery images for scene wiring; Start does nothing.
/// </summary>
public class GalleryImagesControl : MonoBehaviour {

    public GameObject[] Images;

    // Start is called before the first frame update
    void Start() {
    }
}

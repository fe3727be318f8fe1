/*
 * Declares an empty component with an empty public constructor.
 */
using UnityEngine;

public class VideoController : MonoBehaviour
{

    public VideoController() { 
        
    }
}

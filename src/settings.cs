/*
 * An empty component: it declares no fields and no methods.
 */
using UnityEngine.UI;
using UnityEngine;

public class settings : MonoBehaviour {
    
}

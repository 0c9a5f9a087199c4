/*
 * Declares an empty MonoBehaviour component with no fields, methods or state.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour

{

}

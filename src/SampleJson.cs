/*
 * Declares an empty component that adds no behaviour of its own.
 */
using UnityEngine;

using ObveZa.MonoBehaviour.WWW.Json;

public class SampleJson : MonoBehaviour {
}

/*
 * Internal interface through which a MonoBehaviour reports whether it is the singleton object.
 */
using UnityEngine;

internal interface ISingletonMonoBehaviour {
  bool isSingletonObject { get; }
}

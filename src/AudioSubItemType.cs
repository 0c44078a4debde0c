/// <summary>
/// Tells whether a sub-item plays a clip or holds a nested pick list.
/// </summary>
public enum AudioSubItemType {
  Clip,   // Self explanatory - plays the standard AudioSource.clip.  All sub_items are of this type by default.
  Item,   // Used to build recursive structures.  The sub_item is no longer an audio clip, it is another AudioPickSubItem.  The primary reason for this is so that the extremely powerful "PickAudioSubItem" can be used within parent lists...  E.g.  <list_simultaneous>---<list_sequential>---clipRandom01,clipRandom02,clipRandom03---<list_random>---<clip_serial1>,<clip_serial2>,<clip_serial3>---
}

using System;

/// <summary>
/// Chooses how PickAudioSubItem selects clips from a sub-item list. Random modes remember the last
/// pick to avoid repeats; sequence modes keep an index that advances on each pick.
/// </summary>
public enum AudioPickSubItemMode {
  Disabled,   // Do not use this "AudioSubItem" for PickAudioSubItem()
  Random,   // Randomly pick any clip (can play the same clip multiple times in a row)
  RandomNotSameTwice, // Randomly pick any clip (but never the same clip two pick-events in a row)
  Sequence,   // Sequentially play all clips (from first to last)
  SequenceWithRandomStart, // Play a random clip from the list, then sequentially play the remaining clips
  AllSimultaneously, // Play all clips at once, as a chord
  TwoSimultaneously, // Play two clips at once, from list index "i" and "i+1", and "i" increments by two
  StartLoopSequenceWithFirst, // Start looping-sequence with the first clip (if more than two, the loop happens between the last two clips)
  RandomNotSameTwiceOddsEvens, // Randomly pick any "even" clip, or any "odd" clip, but never the same clip two pick-events in a row
}

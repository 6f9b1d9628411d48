/*
 * Names the award kinds: none, win, and events for released, taken, placed or fixated parts.
 */
using System.Xml.Serialization;

public enum AwardType { none, win, part_released, part_taken, part_placed, part_fixated};

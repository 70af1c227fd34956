/*
 * Names the task kinds, numbered from zero in declared order, covering drift, jump and other
 * progress measures.
 */
using UnityEngine;
using UnityEngine.Events;
namespace RVP
{
    public enum Tasks { TotalDrift = 0, SingleDrift, TotalDriftDistance, SingleDriftDistance, TotalJumpDistance, SingleJumpDistance, CarRepaired, LevelRestart, StuntMode, Rate, FBLike, PlayLevels }
}

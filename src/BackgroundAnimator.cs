/*
 * Animates background scenery: a crane rafter that moves up and down at random with a rope drawn
 * to it, plus a set of crane lights stepped on a fixed timer. Nothing runs by itself:
 * UpdateAnimation must be called from outside each frame and does nothing until Start has set
 * initialized. The crane cycles through StartMoving, Moving, StartWaiting and Waiting. Each Start
 * state picks a random duration, and StartMoving also picks a random target percent. The crane or
 * the lights are skipped when their objects are not assigned.
 */
using UnityEngine;

// This script controls background animations, such as lamps, cranes etc. //

public class BackgroundAnimator : MonoBehaviour
{
  // Crane constants
  private const float craneRopeOffset = 0.2f;

  private const float craneLightFrameTime = 0.25f;
  private const int craneLightDimFrames = 2;


  // Crane
  public Transform craneRafter;
  public LineRenderer craneRope;

  // Lights
  public Transform[] craneLights;


  // - crane vars
  private ticker craneLightTimer;
  /// <summary>
  /// Random ranges in seconds for wait and move durations, plus the range of height offset that a
  /// percent is turned into.
  /// </summary>
  private range
    craneWaitTimeRange    = new range(0.0f, 1.0f),
    craneMoveTimeRange    = new range(0.5f, 1.5f),
    craneMoveAmntRange    = new range(0.5f, 1.0f);
  private ticker
    craneWaitTimer        = new ticker(0.0f),
    craneMoveTimer        = new ticker(0.0f);
  private float
    craneMoveAmnt,
    craneRafterPositionStarting;
  private enum CraneState { StartWaiting, Waiting, StartMoving, Moving, Null }
  private CraneState craneState;
  private sequence[] craneLight;
  private int craneLightsTotal;
  private bool initialized, hasCraneLights, hasCraneRafter;

  // - crane vars
  public float[] craneRafterPercents = new float[2];

  // Cached Vectors
  private static Vector3 craneRopeOffsetVector = Vector3.down * craneRopeOffset;

  void Start()
  {
    // Crane
    hasCraneRafter = (craneRafter != null);
    if (hasCraneRafter)
    {
      craneRafterPositionStarting = craneRafter.localPosition.y;
      
      // The first move starts from percent 0.
      craneRafterPercents[0] = 0.0f;
      // The rope's first point is set only here; just its second point follows the rafter.
      craneRope .SetPosition(0, craneRope.transform.localPosition);
      UpdateRopeEndPosition();

      // Starting in StartMoving makes the crane move on the first update, with no wait before it.
      craneState = CraneState.StartMoving;
    }
    else
    {
      // No case in the switch matches Null, so the crane branch does nothing.
      craneState = CraneState.Null;
    }
    
    // Lights
    craneLightsTotal  = craneLights.Length;
    hasCraneLights    = (craneLightsTotal > 0);
    if (hasCraneLights)
    {
      craneLightTimer = new ticker(craneLightFrameTime);
      
      craneLight = new sequence[craneLightsTotal];
      for (int i=0; i<craneLightsTotal; i++)
      {
        craneLight[i] = new sequence(false, craneLightDimFrames, craneLights[i].GetComponentsInChildren<Renderer>());
        craneLight[i].ShowNext(i);
      }
    }
    initialized = true;
  }
  
  public void UpdateAnimation()
  {
    if (!initialized) return;

    if (hasCraneRafter)
    {
      switch (craneState)
      {
        // Stop / Start
        case CraneState.StartWaiting:
          craneWaitTimer.SetLength(craneWaitTimeRange.random);
          craneState = CraneState.Waiting;
          break;
          // Stop 
        case CraneState.Waiting:
          if (craneWaitTimer.tick)
          {
            craneState = CraneState.StartMoving;
          }
          break;

        // Move / Start
        case CraneState.StartMoving:
          craneMoveTimer.SetLength(craneMoveTimeRange.random);

          // Each move picks a new random target percent.
          craneRafterPercents[1] = HelpMath.RandomFloat();

          craneState = CraneState.Moving;
          break;
          // Move
        case CraneState.Moving:
          if (craneMoveTimer.tick)
          {
            craneRafterPercents[0] = craneRafterPercents[1];
            craneState = CraneState.StartWaiting;
          }
          else
          {
            // The percent for this frame comes from the move timer's elapsed percent and the start
            // and target percents; it is then turned into an offset that is added to the rafter's
            // starting local y.
            float currentPercent  = HelpMath.FromPercent(craneMoveTimer.percentElapsed, craneRafterPercents[0], craneRafterPercents[1]);
            float craneRafterPos  = craneRafterPositionStarting + craneMoveAmntRange.FromPercent(currentPercent);

            HelpUnity.SetY(craneRafter, craneRafterPos, true);
            UpdateRopeEndPosition();
          }
          break;
      }
    }

    if (hasCraneLights)
    {
      // All lights step together on each tick of one shared timer, set to 0.25 s frames.
      if (craneLightTimer.tick)
      {
        for (int i=0; i<craneLightsTotal; i++)
        {
          craneLight[i].ShowNext();
        }
      }
    }
  }

  private void UpdateRopeEndPosition()
  {
    craneRope.SetPosition(1, craneRafter.localPosition + craneRopeOffsetVector);
  }
}

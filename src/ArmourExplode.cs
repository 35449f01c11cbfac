/*
 * Plays a short break-apart effect for a frog. TriggerExplosion looks up how many pieces the
 * current frog splits into and which texture they use, picks the two-piece or four-piece transform
 * set, and places that set at the given position. Update then moves the chosen pieces each frame
 * under gravity for explodeDelay seconds and hides them. Start must run before any trigger,
 * because it builds the piece arrays and hides both sets.
 */
using UnityEngine;

public class ArmourExplode : MonoBehaviour
{
  /// <summary>
  /// Starting velocities per piece are (5,2), (-5,2), (2,4) and (-2,4) units per second; the
  /// two-piece set uses only the first pair.
  /// </summary>
  private const float explodeVectorValue1X = 5f, explodeVectorValue2X = -explodeVectorValue1X, explodeVectorValue3X = 2f, explodeVectorValue4X = -explodeVectorValue3X;
  private const float explodeVectorValue1Y = 2f, explodeVectorValue2Y = explodeVectorValue1Y, explodeVectorValue3Y = 4f, explodeVectorValue4Y = explodeVectorValue3Y;

  /// <summary>
  /// gravityForce is taken off each piece's vertical speed every second, and explodeDelay is the
  /// length of the effect in seconds.
  /// </summary>
  private float explodeTimer = 0f, explodeDelay = 1f, gravityForce = 20f;

  public Transform explodePart1of4, explodePart2of4, explodePart3of4, explodePart4of4, explodePart1of2, explodePart2of2;
  private Transform[] explodeQuad, explodeDual, explodeParts;
  private Vector2[] explodeVectors;
  private Renderer explodeRenderer1;
  private bool
    isExploding,
    quadMode;

  void Start()
  {
    explodeRenderer1  = explodePart1of4.GetComponent<Renderer>();
    explodeQuad       = new Transform[] { explodePart1of4, explodePart2of4, explodePart3of4, explodePart4of4 };
    explodeDual       = new Transform[] { explodePart1of2, explodePart2of2 };
    explodeVectors    = new Vector2[4];
    ResetAll();
  }

  public void TriggerExplosion(Vector3 explodePos, int currentFrogNum)
  {
    intString explodeData = GlobalSettings.GetFrogExplodePartsData(currentFrogNum);

    string    explodePartIndex   = explodeData.valueString;
    int       explodePartsTotal  = explodeData.valueInt;

    switch (explodePartsTotal)
    {
      // None
      case 0: return;
      
      // Dual
      case 2:
        quadMode = false;
        break;
      
      // Quad
      case 4:
        quadMode = true;
        break;

      default:
        // Any other total is logged and treated as four pieces.
        Debug.Log(HelpProof.ErrorUnexpected(explodePartsTotal, "explosion parts total"));
        quadMode = true;
        break;
    }

    // Style setup
    explodeRenderer1.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARTS", explodePartIndex);

    // Visual setup
    ResetAll();
    isExploding   = true;
    explodeParts  = quadMode ? explodeQuad : explodeDual;

    for (int p = 0; p < explodeParts.Length; p++)
    {
      // Only x and y are moved, and each piece keeps its own z so its depth stays fixed.
      explodeParts[p].position = new Vector3(explodePos.x, explodePos.y, explodeParts[p].transform.position.z);
    }
  }

  private void Reset()
  {
    ResetVars();
    // Hides only the set that the last trigger chose.
    for (int p = 0; p < explodeParts.Length; p++) Helpers.HideItem(explodeParts[p]);
  }

  private void ResetAll()
  {
    ResetVars();

    for (int p = 0; p < explodeQuad.Length; p++) Helpers.HideItem(explodeQuad[p]);
    for (int p = 0; p < explodeDual.Length; p++) Helpers.HideItem(explodeDual[p]);
  }

  private void ResetVars()
  {
    isExploding       = false;
    explodeTimer      = 0f;

    // - 1st Wave
    explodeVectors[0].x = explodeVectorValue1X;
    explodeVectors[0].y = explodeVectorValue1Y;
    explodeVectors[1].x = explodeVectorValue2X;
    explodeVectors[1].y = explodeVectorValue2Y;
    // - 2nd Wave
    explodeVectors[2].x = explodeVectorValue3X;
    explodeVectors[2].y = explodeVectorValue3Y;
    explodeVectors[3].x = explodeVectorValue4X;
    explodeVectors[3].y = explodeVectorValue4Y;
  }

  void Update()
  {
    if (isExploding)
    {
      explodeTimer += Time.smoothDeltaTime;
      // Example: piece 0 starts at vertical speed 2 and loses 20 per second, so it peaks after
      // about 0.1 s; after the full 1 s it has moved about 5 right and about 8 down, and then it
      // is hidden.
      if (explodeTimer > explodeDelay)
      {
        explodeTimer = 0f;
        Reset();
      }
      else
      {
        UpdatePartsMovement();
      }
    }
  }

  void UpdatePartsMovement()
  {
    for (int p = 0; p < explodeParts.Length; p++)
    {
      // Position uses the velocity from before this frame's gravity, and the vertical speed is
      // lowered afterwards; the piece index p also indexes explodeVectors.
      explodeParts[p].position = new Vector3(explodeParts[p].position.x + explodeVectors[p].x * Time.smoothDeltaTime,
                                             explodeParts[p].position.y + explodeVectors[p].y * Time.smoothDeltaTime,
                                             explodeParts[p].position.z);
      explodeVectors[p].y -= gravityForce * Time.smoothDeltaTime;
    }
  }
}

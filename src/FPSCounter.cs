/*
 * Counts frames over each interval of frequency seconds in an endless coroutine and writes the
 * rounded rate to the attached GUIText.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GUIText))]
public class FPSCounter : MonoBehaviour
{  
   public float frequency = 0.5f; //How often the fps counter updates
   
   public int FramesPerSec { get; protected set; }
   
   void Start()
   {
      StartCoroutine(FPS());
   }
   
   private IEnumerator FPS()
   {
      for(;;) //infinite loop
      {
         // Capture frame-per-second
         int lastFrameCount = Time.frameCount;
         float lastTime = Time.realtimeSinceStartup;
         yield return new WaitForSeconds(frequency);
         // The division is in floats: for example, 30 frames over 0.5 s rounds to 60 fps.
         float timeSpan = Time.realtimeSinceStartup - lastTime;
         int frameCount = Time.frameCount - lastFrameCount;

         // Display it
         FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
         gameObject.guiText.text = FramesPerSec.ToString() + " fps";
      }
   }
}

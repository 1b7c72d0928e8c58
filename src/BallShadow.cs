/*
 * Moves a flat shadow under the ball every physics step, with rules chosen by
 * Setting.currentStadium. In stadiums 2 and 3 it sits straight below the ball and grows and fades
 * as the ball rises. In stadium 1 and in all other stadiums it keeps its size and is shifted
 * sideways by the ball's height to fake an angled light.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour 
{
     Transform thisTransform;
     Transform ball;
     Renderer thisRenderer;
     
     void Start()
     { 
         // The shadow must be a direct child of the ball, because the ball is read from the parent
         // transform.
         ball = transform.parent.transform;
         thisTransform = transform;
         thisRenderer = renderer;
    }

    void FixedUpdate()
    {
        if(Setting.currentStadium == 2 || Setting.currentStadium == 3)
        {
            // Pins the shadow at y 0.01 with no rotation, so it stays flat whatever the parent
            // does.
            thisTransform.position = new Vector3(ball.position.x, 0.01f, ball.position.z);
            thisTransform.eulerAngles = new Vector3(0,0,0);
            // Scale is 1.3 times the height plus 0.03 and alpha is 0.8 minus the height, so at
            // height 0.5 the scale is 0.68 and the alpha 0.3.
            thisTransform.localScale = new Vector3(ball.position.y * 1.3f + 0.03f,ball.position.y * 1.3f + 0.03f,ball.position.y * 1.3f + 0.03f);
            thisRenderer.material.color = new Color(thisRenderer.material.color.r, thisRenderer.material.color.g,  thisRenderer.material.color.b, 0.8f - ball.position.y);
        }
        else if(Setting.currentStadium == 1)
        {
            // Offsets the shadow by the ball height toward -x and +z, so a ball at height 1 casts
            // its shadow one unit away diagonally.
            thisTransform.position = new Vector3(ball.position.x - ball.position.y, 0.01f, ball.position.z + ball.position.y);
            thisTransform.eulerAngles = new Vector3(0,0,0);
        }
        else
        {
            thisTransform.position = new Vector3(ball.position.x + ball.position.y - 0.1f , 0.01f, ball.position.z - ball.position.y);
            thisTransform.eulerAngles = new Vector3(0,0,0);
        }
    }
}

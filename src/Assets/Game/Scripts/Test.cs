/*
 * Steps the "test" clip one pose at a time on each mouse-button release. currentFrame runs 1
 * through 10, then wraps to 0, and each value freezes the clip at frame × 0.1 seconds, the same
 * technique Orange uses. isPlaying mirrors the clip's state every frame, and EventHandler logs
 * when an animation event calls it.
 */
using UnityEngine;


namespace Assets.Game.Scripts
{
    public class Test : MonoBehaviour
    {
        public Animation myAnimation;
        public int currentFrame;
        public bool isPlaying;


        void Awake()
        {
            myAnimation = GetComponent<Animation>();
        }
        void Update()
        {
            isPlaying = myAnimation.IsPlaying("test");
            if (Input.GetMouseButtonUp(0))
            {
                Debug.Log("Next Click");
                currentFrame++;
                // After 10 the counter wraps to 0, so one cycle covers eleven poses.
                if (currentFrame > 10)
                    currentFrame = 0;
                nextFrame(currentFrame);
            }
        }

        private void nextFrame(int frame)
        {
            myAnimation["test"].time = frame * 0.1f;
            myAnimation["test"].speed = 0;
            myAnimation.Play("test");
        }

        public void EventHandler()
        {
            Debug.Log("******************************EventHandler*****************************");
        }
    }
}

/*
 * Animates a punting stick through four states set by SetState. State 0 returns it toward its
 * start pose, and 1 moves it to a target x and swings it to -60 degrees. State 2 shrinks its x
 * scale to 0.3 while turning it as SetDir chose, and 3 grows the scale back to 1. Each state
 * change resets the timer that states 0 and 1 use for their timed windows. IsStop reports when a
 * punt has reached either scale limit.
 */
using UnityEngine;

public class StickController : MonoBehaviour {

    private float sPX;
    private float sPZ;
    private float sRY;
    private float sSX;

    private float timer = 0;
    private int state;
    private float tp;
    private bool dir;
    private float correctValue;//修正值

    public virtual void Start () {
        sPX = transform.localPosition.x;
        sPZ = transform.localPosition.z;
        sRY = transform.localRotation.y;
        // The world-space x scale at start is the rest scale that PutDown returns to.
        sSX = transform.lossyScale.x;
    }

    public virtual void Update () {
        timer += Time.deltaTime;
        if (state == 0)
            PutDown();
        else if (state == 1)
            GetUp();
        else if (state == 2)
            PuntDown();
        else if (state == 3)
            PuntUp();
    }

    public virtual void LateUpdate () {//要在最后激活while才运行
        // Turning the object off and on again at the end of each frame makes Unity run its disable
        // and enable handling every frame.
        gameObject.SetActive(false);
        gameObject.SetActive(true);    
    }

    public virtual void GetUp () {
        // Runs only from 0.5 to 1.5 seconds after entering state 1; the position lerp factor rises
        // from 0 to 0.5 across that window.
        if (timer > 0.5f && timer < 1.5f)
        {
            Vector3 pos = transform.localPosition;
            pos.x = Mathf.Lerp(transform.localPosition.x,tp,0.5f*(timer-0.5f));
            transform.localPosition = pos;
            Vector3 rot = transform.localEulerAngles;
            // correctValue from SetState slows the swing toward distant targets: at 0 the factor
            // is 0.5 times (t - 0.5) to the power 1.1, and at 0.5 it is 0.25 times (t - 0.5) to
            // the power 1.6.
            rot.y = Mathf.LerpAngle(transform.localEulerAngles.y,-60,0.5f*(1-correctValue)*Mathf.Pow(timer-0.5f,1.1f+correctValue));
            transform.localEulerAngles = rot;
        }
    }

    public virtual void PutDown () {
        // Active from 0.2 to 1.2 seconds after entering state 0; the position factor rises to 0.25
        // and the rotation factor to 1 across it.
        if (timer > 0.2f && timer < 1.2f)
        {
            Vector3 pos = transform.localPosition;
            pos.x = Mathf.Lerp(transform.localPosition.x,sPX,0.25f*(timer-0.2f));
            transform.localPosition = pos;
            Vector3 rot = transform.localEulerAngles;
            rot.y = Mathf.LerpAngle(transform.localEulerAngles.y,0.3f*sRY,timer-0.2f);
            transform.localEulerAngles = rot;
            Vector3 scale = transform.localScale;
            scale.x = Mathf.Lerp(transform.localScale.x,sSX,5*Time.deltaTime);
            transform.localScale = scale;
        }
        // Snaps the x scale to exactly 1 once it is close, so the exact comparison in IsStop can
        // match.
        if (transform.localScale.x > 0.99f)
        {
            Vector3 scale = transform.localScale;
            scale.x = 1;
            transform.localScale = scale;
        }
    }

    public virtual void PuntDown () {
        //punt Stick
        if (transform.localScale.x > 0.30f)
        {
            // Shrinks by 0.15 per second until 0.3, then holds exactly 0.3, which IsStop tests
            // for.
            Vector3 scale = transform.localScale;
            scale.x = transform.localScale.x - 0.15f*Time.deltaTime;
            transform.localScale = scale;
        }
        else
        {
            Vector3 scale = transform.localScale;
            scale.x = 0.3f;
            transform.localScale = scale;
        }
        //turn stick
        if (dir)
        {
            // dir picks the swing target: -60 degrees when true, -105 when false.
            Vector3 rot = transform.localEulerAngles;
            rot.y = Mathf.LerpAngle(transform.localEulerAngles.y,-60,Time.deltaTime);
            transform.localEulerAngles = rot;
        }
        else
        {
            Vector3 rot = transform.localEulerAngles;
            rot.y = Mathf.LerpAngle(transform.localEulerAngles.y,-105,Time.deltaTime);
            transform.localEulerAngles = rot;
        }
        
    }

    public virtual void PuntUp () {
        //Punt Stick
        if (transform.localScale.x < 1)
        {
            // Grows by 0.25 per second, so going from 0.3 back to 1 takes about 2.8 seconds.
            Vector3 scale = transform.localScale;
            scale.x = transform.localScale.x + 0.25f*Time.deltaTime;
            transform.localScale = scale;
        }
        else
        {
            Vector3 scale = transform.localScale;
            scale.x = 1;
            transform.localScale = scale;
        }

    }

    public virtual void SetState (int v, float p) {
        // Distance to the target x, scaled by 0.05 and clamped to 0 to 1, so a gap of 10 gives
        // 0.5. It updates on every call, while state, target and timer change only when a new
        // state is set.
        correctValue = 0.05f * Mathf.Abs(transform.localPosition.x - p);
        correctValue = Mathf.Clamp01(correctValue);
        if(state != v)
        {
            state = v ;
            tp = p;
            timer =0;
        }
    }

    public virtual void SetState (int v) {
        if(state != v)
        {
            state = v ;
            timer =0;
        }
    }

    public virtual int GetState () {
        return state;
    }

    public virtual void SetDir (bool v) {
        dir = v;
    } 

    public virtual bool GetDir () {
        return dir;
    }

    public virtual float GetRot () {
        return transform.localEulerAngles.y;
    }

    public virtual bool IsStop () {
        // These exact float comparisons rely on PuntDown, PuntUp and PutDown assigning 0.3 and 1
        // outright.
        return transform.localScale.x == 0.3f || transform.localScale.x == 1;
    }
}

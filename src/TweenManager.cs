/*
 * Enables tweens and labels on its own object and restarts particle systems below it. It can also
 * walk a hierarchy to trigger every nested TweenManager or to zero tween durations. The recursive
 * helpers visit children depth first and act on each descendant, never on the object they start
 * from.
 */
using UnityEngine;

public class TweenManager : MonoBehaviour
{
    /// <summary>
    /// Runs the three enabling steps on this object's own components, then plays particles in its
    /// descendants; this object's own particle system is not played.
    /// </summary>
    public void OnActiveAll()
    {
        this.OnActivePosition();
        this.OnActiveScale();
        this.OnActiveLabel();
        this.OnActiveParticleAllPlay();
    }

    public void OnActivePosition()
    {
        // GetComponents returns every TweenPosition on this object, so several position tweens on
        // one object are all enabled.
        TweenPosition[] component = this.GetComponents<TweenPosition>();
        if ( component != null )
        {
            for ( int i = 0; i < component.Length; ++i )
            {
                if ( component[i] != null )
                {
                    component[i].enabled = true;
                }
            }
        }
    }

    public void OnActiveScale()
    {
        TweenScale[] component = this.GetComponents<TweenScale>();
        if ( component != null )
        {
            for ( int i = 0; i < component.Length; ++i )
            {
                if ( component[i] != null )
                {
                    component[i].enabled = true;
                }
            }
        }
    }

    public void OnActiveLabel()
    {
        // Only labels on this object are enabled, not labels on its children.
        UILabel[] component = this.GetComponents<UILabel>();
        if ( component != null )
        {
            for ( int i = 0; i < component.Length; ++i )
            {
                if ( component[i] != null )
                {
                    component[i].enabled = true;
                }
            }
        }
    }

    public void OnActiveParticleAllPlay()
    {
        this.OnActiveParticleAllPlayRoop( this.gameObject );
    }

    /// <summary>
    /// Recurses into each child before playing that child's own system, so within a branch the
    /// deepest particles start first.
    /// </summary>
    public void OnActiveParticleAllPlayRoop( GameObject gameObject )
    {
        for ( int i = 0; i < gameObject.transform.childCount; ++i )
        {
            Transform child = gameObject.transform.GetChild( i );
            if ( child != null )
            {
                this.OnActiveParticleAllPlayRoop( child.gameObject );

                if ( child.particleSystem != null )
                {
                    child.particleSystem.Play();
                }
            }
        }
    }

    public void OnActiveTweenAll()
    {
        this.OnActiveTweenAllRoop( this.gameObject );
    }

    /// <summary>
    /// Each descendant's OnActiveAll also plays the particles under it; the starting object's own
    /// TweenManager is not called.
    /// </summary>
    public void OnActiveTweenAllRoop( GameObject gameObject )
    {
        for ( int i = 0; i < gameObject.transform.childCount; ++i )
        {
            Transform child = gameObject.transform.GetChild( i );
            if ( child != null )
            {
                this.OnActiveTweenAllRoop( child.gameObject );

                TweenManager component = child.GetComponent<TweenManager>();
                if ( component != null )
                {
                    component.OnActiveAll();
                }
            }
        }
    }

    public static void TweenSkipAll( GameObject gameObject )
    {
        TweenManager.TweenSkipAllRoop( gameObject );
    }

    /// <summary>
    /// Static, so the root needs no TweenManager; durations are zeroed on every descendant, while
    /// the root's own tweens keep theirs.
    /// </summary>
    public static void TweenSkipAllRoop( GameObject gameObject )
    {
        for ( int i = 0; i < gameObject.transform.childCount; ++i )
        {
            Transform child = gameObject.transform.GetChild( i );
            if ( child != null )
            {
                TweenManager.TweenSkipAllRoop( child.gameObject );

                TweenManager.PositionSkip( child );
                TweenManager.ScaleSkip( child );
            }
        }
    }

    /// <summary>
    /// A zero duration makes the tween end at once; only the first TweenScale found by GetComponent
    /// is changed, while OnActiveScale enables all of them.
    /// </summary>
    public static void ScaleSkip( Transform transform )
    {
        if ( transform == null )
        {
            return;
        }

        TweenScale component = transform.GetComponent<TweenScale>();
        if ( component == null )
        {
            return;
        }

        component.duration = 0.0f;
    }

    /// <summary>
    /// Same as ScaleSkip, applied to the first TweenPosition on the transform.
    /// </summary>
    public static void PositionSkip( Transform transform )
    {
        if ( transform == null )
        {
            return;
        }

        TweenPosition component = transform.GetComponent<TweenPosition>();
        if ( component == null )
        {
            return;
        }

        component.duration = 0.0f;
    }
}

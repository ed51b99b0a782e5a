// Stand-in for LeanTween, which no registry serves: a tween sets its end value at once.
using System;
using UnityEngine;

public class LTDescr
{
    public Vector2 to;

    public LTDescr setEaseSpring() => this;
    public LTDescr setEaseInSine() => this;

    public LTDescr setOnUpdate(Action<Vector2> onUpdate)
    {
        // Called once here; LeanTween calls it each frame.
        onUpdate(to);
        return this;
    }
}

public static class LeanTween
{
    public static LTDescr move(RectTransform rect, Vector3 to, float time)
    {
        rect.localPosition = to;
        return new LTDescr();
    }

    public static LTDescr scale(RectTransform rect, Vector3 to, float time)
    {
        rect.localScale = to;
        return new LTDescr();
    }

    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time) => new LTDescr { to = to };
}

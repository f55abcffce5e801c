using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The animal that roams a mini-game scene, made from AnimalRoamTemplate: it stands at its source
/// point, plays one of its animations, then walks to a random point within SceneWith along x, and
/// so on.
/// </summary>
public class RoamAnimal : MonoBehaviour
{
    const float WALK_SPEED = 1.5f;

    AnimalRoamTemplate m_template;
    Vector3 m_sourcePoint;

    public static RoamAnimal Generate(string animalName, string sceneName)
    {
        AnimalRoamTemplate tem = AnimalRoamTemplate.Tem(animalName, sceneName);
        GameObject go = WJUtils.InstantiatePrefab(tem.AnimalPath);
        go.transform.position = WJUtils.ParseVector3String(tem.SourcePoint);
        go.transform.localEulerAngles = new Vector3(0, tem.Rotation, 0);
        go.transform.localScale = Vector3.one * tem.Scale;

        RoamAnimal animal = go.AddComponent<RoamAnimal>();
        animal.m_template = tem;
        animal.m_sourcePoint = go.transform.position;
        return animal;
    }

    void Start()
    {
        PlayAnimation();
    }

    void PlayAnimation()
    {
        string[] animations = m_template.Animations.Split(',');
        string aniName = animations[Random.Range(0, animations.Length)];
        animation[aniName].wrapMode = WrapMode.Once;
        animation.Play(aniName);
        Invoke("Walk", animation[aniName].length);
    }

    void Walk()
    {
        float halfWidth = m_template.SceneWith / 2;
        Vector3 target = m_sourcePoint + new Vector3(Random.Range(-halfWidth, halfWidth), 0, 0);
        // The template's rotation faces +x; walking the other way turns it round.
        float rotation = target.x < transform.position.x ? -m_template.Rotation : m_template.Rotation;
        transform.localEulerAngles = new Vector3(0, rotation, 0);

        animation[m_template.WalkAnimation].wrapMode = WrapMode.Loop;
        animation.Play(m_template.WalkAnimation);
        float time = Mathf.Abs(target.x - transform.position.x) / WALK_SPEED;
        HOTween.To(transform, time, new TweenParms().Prop("position", target).Ease(EaseType.Linear).OnComplete(PlayAnimation));
    }
}

/*
 * A bubble that hides itself on Awake. Each time it is enabled it tilts its first child and picks
 * an animation, and Disable resets it and hides it.
 */
using UnityEngine;

public class BubbleScript : MonoBehaviour
{
    Animator AController;

    void Awake()
    {
        AController = GetComponent<Animator>();
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        Debug.Log(AController);
        // The int overloads exclude the upper bound, so the tilt is -10 to 9 degrees and AnimID is
        // 0 to 2.
        transform.GetChild(0).transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-10, 10)));
        AController.SetInteger("AnimID", Random.Range(0, 3));
    }

    public void Disable()
    {
        AController.SetInteger("AnimID", -1);
        gameObject.SetActive(false);
    }
}

/*
 * At Start, sorts each direct child of this object into one of two platform lists by its tag, then
 * deactivates that child, so both lists hold inactive platforms in child order.
 */
using UnityEngine;
using System.Collections.Generic;

public class PLevel : MonoBehaviour
{
        public List<PPlatform> Platforms = new List<PPlatform>();   // список платформ
        public List<PPlatform> TransitionPlatforms = new List<PPlatform>(); // список платформ перехода

        void Start()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                var childTransform = transform.GetChild(i);
                var platform = childTransform.gameObject.GetComponent<PPlatform>();
                // Children tagged "TrainingPlatfrom" or "Platform" share the Platforms list; any
                // other tag is only logged, and that child joins neither list.
                switch (childTransform.tag)
                {
                    case "TrainingPlatfrom":
                    case "Platform":
                        Platforms.Add(platform);
                        break;
                    case "TransitionPlatform":
                        TransitionPlatforms.Add(platform);
                        break;
                    default:
                        Debug.LogError("НЛО с тэгом: " + childTransform.tag);
                        break;
                }
                // This runs for every child after the switch, so children left out of both lists
                // are switched off too.
                childTransform.gameObject.SetActive(false); // отключение и включение платформ (видимость см в родительском лвл классе)
            }
        } 
}

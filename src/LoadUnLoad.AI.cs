using System.Collections;
using UnityEngine;

public partial class LoadUnLoad
{
    /// <summary>
    /// While the truck stays inside, copies each LoadList item at its own pose, one per SpawnTime,
    /// then starts over after ReSpawnTime. The truck leaving the trigger clears SpawnContinue and
    /// ends the run.
    /// </summary>
    IEnumerator LoadEnterAI()
    {
        while (SpawnContinue)
        {
            foreach (GameObject item in LoadList)
            {
                yield return new WaitForSeconds(SpawnTime);
                if (!SpawnContinue)
                {
                    yield break;
                }
                Instantiate(item, item.transform.position, item.transform.rotation);
            }
            yield return new WaitForSeconds(ReSpawnTime);
        }
    }
}

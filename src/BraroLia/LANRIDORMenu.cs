/*
 * An empty MonoBehaviour in the BraroLia namespace, with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BraroLia
{
public class LANRIDORMenu : MonoBehaviour
{

}


}

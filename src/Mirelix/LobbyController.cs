/*
 * Forwards lobby UI actions, which load a scene by index or open the shop.
 */
using Mirelix;
using UnityEngine;

namespace Mirelix{
public class LobbyController : MonoBehaviour {

    public void SceneLoad(int scene) {
        SceneLoader.Instance.LoadScene(scene);
    }

    public void Slider_Click() {
        SlotGuiController.Instance.ShowShop();
    }
}}

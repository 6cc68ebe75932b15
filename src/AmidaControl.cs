/*
 * Shows and hides UI objects that share one close button. Enabling or disabling this object
 * toggles m_AmidaObject and the button together. SwitchAmidaController toggles m_AmidaController
 * and the same button.
 */
using UnityEngine;

public class AmidaControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_AmidaObject;
    [SerializeField]
    private GameObject m_AmidaController;
    [SerializeField]
    private GameObject m_CloseButton;

    public void SwitchAmidaController(bool _switch)
    {
        m_AmidaController.SetActive(_switch);
        m_CloseButton.SetActive(_switch);
    }


    void SwitchAmidaObject(bool _switch)
    {
        m_AmidaObject.SetActive(_switch);
        // The close button is shared, so whichever switch runs last decides whether it is visible.
        m_CloseButton.SetActive(_switch);
    }

    private void OnDisable()
    {
        SwitchAmidaObject(false);
    }
    private void OnEnable()
    {
        SwitchAmidaObject(true);
    }
}

/*
 * A selectable vote model button in the model picker. A press or click inside its rect marks it
 * selected and darkens its colour. It then hands its sprite and model type to the picker, which
 * resets every other model button to its normal colour. The colours come from the light or dark
 * palette of the attached LightDarkObject, depending on the current mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class Model : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
{
    public VoteModelType modelType;
    public Sprite modelImage;
    public Image button;
    private bool isModelSelected = false;
    public ModelPicker modelPicker;
    LightDarkModeManager lightDarkModeManager;
    public LightDarkObject lightDarkObject;

    void Start()
    {
        // The mode manager is looked up once here, so SelectModel and UnselectModel called before
        // Start would dereference null.
        lightDarkModeManager = FindObjectOfType<LightDarkModeManager>();
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        HandleClick(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        HandleClick(eventData);
    }

    /// <summary>
    /// Both pointer down and pointer click route here, so one tap can run the selection twice; each
    /// step sets a fixed state, so a repeat leaves the same state.
    /// </summary>
    private void HandleClick(PointerEventData eventData)
    {
        Vector2 localPoint;
        // localPoint is not used afterwards; only the success of the projection decides whether
        // the selection runs.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
            GetComponent<RectTransform>(),
            eventData.position,
            eventData.pressEventCamera,
            out localPoint))
        {
            SelectModel();
            modelPicker.ChangeModel(modelImage, modelType);
            modelPicker.UnselectButtons(gameObject);
        }
    }

    public void SelectModel()
    {
        isModelSelected = true;
        // Mode 0 uses the light colour. Each RGB channel is darkened by 0.2 and alpha is kept; for
        // example, light (1,1,1,1) becomes (0.8,0.8,0.8,1).
        button.color = lightDarkModeManager.GetCurrentMode() == 0 ? lightDarkObject.GetLightColor() - new Color(0.2f, 0.2f, 0.2f, 0) : lightDarkObject.GetDarkColor() - new Color(0.2f, 0.2f, 0.2f, 0);
    }
    public void UnselectModel(){
        isModelSelected = false;
        button.color = lightDarkModeManager.GetCurrentMode() == 0 ? lightDarkObject.GetLightColor() : lightDarkObject.GetDarkColor();
    }
}

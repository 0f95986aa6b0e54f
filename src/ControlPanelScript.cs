/*
 * Builds a test panel of ad buttons, one row per sponsor in AdsController.SponsorList, then
 * recolours and wires up the buttons whose ads AdsController reports ready. Start builds the rows
 * through InitView, and Refresh reruns the readiness check and then ChangeButtons. Buttons are
 * found again by GameObject name, so the "Sponsor AdType" name given in InitView must match the
 * query format AdsController produces. Each ready button gets a one-shot click listener that shows
 * that ad and turns the button back to the unavailable colour.
 */
using Assets.MivaNixModule;
using UnityEngine;
using UnityEngine.UI;

public class ControlPanelScript : MonoBehaviour
{
    public GameObject AdsPanel;
    public Color ButtonAvailableColor, TextAvailableColor ,
         ButtonNotAvailableColor, TextNotAvailableColor;
        
    void Start()
    {
        // All four colours are forced opaque, so buttons and labels show solid whatever alpha the
        // inspector holds.
        TextNotAvailableColor.a = 1;
        TextAvailableColor.a = 1;
        ButtonAvailableColor.a = 1;
        ButtonNotAvailableColor.a = 1;
        InitView();  
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Создание суб кнопок
    /// </summary>
    public void InitView()
    {
        try
        {
            // Without a parent panel nothing is built.
            if (AdsPanel == null)
            {
                Debug.Log("UNITY: AdsPanel is not set");
                return;
            }
            AdsController.Initialization();
           
          
            if (AdsController.SponsorList != null)
            {
                if (AdsController.SponsorList.Count < 1)
                {
                    Debug.Log("UNITY: Sponsor list count < 1");
                }
                else
                {
                    // Every catalogue sponsor gets a row, ready or not. A failure while building
                    // one row is logged, and the other rows are still built.
                    foreach (var item in AdsController.SponsorList)
                    {
                        try
                        {
                            // Each row carries the sponsor's name as a Text and lays its buttons
                            // out side by side, with 2-pixel padding and spacing.
                            var panel = new GameObject(item.Sponsor.ToString() + "Panel");
                            panel.AddComponent<CanvasRenderer>();

                            var hor = panel.AddComponent<HorizontalLayoutGroup>();
                            hor.padding.left = 2;
                            hor.padding.right = 2;
                            hor.padding.top = 2;
                            hor.padding.bottom = 2;
                            hor.spacing = 2;

                            hor.childAlignment = TextAnchor.MiddleCenter;
                            hor.childControlHeight = true;
                            hor.childControlWidth = true;
                            hor.childForceExpandHeight = true;
                            hor.childForceExpandWidth = true;

                            panel.AddComponent<LayoutElement>();
                            var text = panel.AddComponent<Text>();
                            text.text = item.Sponsor.ToString();
                            text.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
                            text.fontSize = 25;

                            text.alignment = TextAnchor.MiddleCenter;

                            foreach (var adType in item.AdTypes)
                            {
                                try
                                {
                                    // This name, for example "Applovin Video", is what
                                    // ChangeButtons passes to GameObject.Find and then to
                                    // AdsController.ShowAd, so it must keep the "Sponsor AdType"
                                    // form.
                                    var adName = item.Sponsor.ToString() + " " + adType.ToString();
                                    var ad = new GameObject(adName);

                                    ad.AddComponent<CanvasRenderer>();
                                    var image = ad.AddComponent<Image>();

                                    // Buttons start in the unavailable colour with no click
                                    // listener; only ChangeButtons makes them clickable.
                                    var color = ButtonNotAvailableColor;
                                    color.a = 1;

                                    image.color = color;
                                    ad.AddComponent<LayoutElement>();
                                    
                                    var but = ad.AddComponent<Button>();



                                    var textGo = new GameObject($"{adType}Text");
                                    var txt = textGo.AddComponent<Text>();


                                    txt.font = Resources.GetBuiltinResource<Font>("Arial.ttf");

                                    txt.text = adName;
                                    txt.fontSize = 14;

                                    txt.horizontalOverflow = HorizontalWrapMode.Overflow;
                                    txt.verticalOverflow = VerticalWrapMode.Overflow;

                                    txt.alignment = TextAnchor.MiddleCenter;
                                    txt.color = TextNotAvailableColor;
                                    // The label becomes the button's first child, which
                                    // ChangeButtons relies on through GetChild(0).
                                    textGo.transform.SetParent(ad.transform);
                                    ad.transform.SetParent(panel.transform);

                                }
                                catch(System.Exception ex)
                                {
                                    Debug.Log("Types foreach: " + ex.Message); 
                                }
                            }
                            // A row is attached to AdsPanel only after its buttons are added, so a
                            // row whose building throws earlier stays detached.
                            panel.transform.SetParent(AdsPanel.transform);
                        }
                        catch (System.Exception ex)
                        {
                            Debug.Log("Main foreach: " + ex.Message); 
                        }
                        }
                }
            }
            else
            {
                Debug.Log("UNITY: SponsorList is null");
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("UNITY: InitView() Exception: " + ex.Message);
        }
    }
    /// <summary>
    /// Обновить доступные объектов
    /// </summary>
    public void Refresh()
    {
        
            // AvailableSponsors stays null until the Java SDK first reports done, and in that case
            // no buttons change.
            AdsController.UpdateSponsorsActivity();
            if (AdsController.AvailableSponsors != null)
            {
            Debug.Log("UNITY: AV count: " + AdsController.AvailableSponsors.Count);
            ChangeButtons();
            }
            else
            {
                Debug.Log("UNITY: Available sponsors is null");
            }
    }
    /// <summary>
    /// Переделкда кнопок по доступности
    /// </summary>
    public void ChangeButtons()
    {
        try
        {
            if (AdsController.AvailableSponsors != null)
            {
                foreach (var sponsor in AdsController.AvailableSponsors)
                {
                    foreach (var adType in sponsor.AdTypes)
                    {
                        var name = sponsor.Sponsor.ToString() + " " + adType.ToString();
                        Debug.Log("UNITY: try find go: " + name);
                        // GameObject.Find returns null when no active object has this name.
                        // GetComponent then throws, and the outer catch ends the whole pass,
                        // skipping the remaining entries.
                        var buttonObject = GameObject.Find(name);
                        Debug.Log("UNITY: go finded: " + (buttonObject != null));

                        var button = buttonObject.GetComponent<Button>();
                        var image = button.GetComponent<Image>();
                        // A button already in the available colour already has its listener, so it
                        // is skipped to avoid adding a second one.
                        if (image.color == ButtonAvailableColor)
                        {
                            continue;
                        }
                        // The handler is declared before it is assigned so the lambda can remove
                        // itself, which makes each wiring fire at most once.
                        UnityEngine.Events.UnityAction clickHandler = null;
                        clickHandler = () =>
                        {
                            try
                            {
                                button.onClick.RemoveListener(clickHandler);

                                // Reverting the colour lets a later Refresh wire the button again
                                // if the ad is reported ready once more.
                                image.color = ButtonNotAvailableColor;
                                Debug.Log("UNITY: BUTTON SHOW: " + name);

                                AdsController.ShowAd(name);
                            }
                            catch (System.Exception ex)
                            {
                                Debug.Log("On click: " + ex.Message);
                            }
        
                           
                            
                        };
                        button.onClick.AddListener(clickHandler);
                        image.color = ButtonAvailableColor;
                        var label = buttonObject.transform.GetChild(0);
                        var text = label.GetComponent<Text>();
                        text.color = TextAvailableColor;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("UNITY: ChangeButtons: " + ex.Message);
        }
    }

    
}

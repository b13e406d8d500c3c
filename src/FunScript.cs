/*
 * Holds a fun pool and shows it on a slider. DealDmg and Heal change the value at once, clamped to
 * 0..maxFun. Update eases the slider and number toward the new fraction and blends the fill colour
 * between the zero and full colours.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FunScript : MonoBehaviour
{
    public float maxFun = 100f;
    [SerializeField] private float fun;
    private float funValue;
    private float timeOfFunChange = 1.5f;
    [SerializeField] private Slider funBar;
    [SerializeField] private Image fill;
    [SerializeField] private TextMeshProUGUI funText;
    [SerializeField] private Color FullFunColor;
    [SerializeField] private Color ZeroFunColor;
    // Start is called before the first frame update
    void Start()
    {
        // maxFun is copied here so a value set in Awake, as EnemyScript does, takes effect.
        fun = maxFun;
        funText.text = maxFun.ToString("F0");
    }

    // Update is called once per frame
    void Update()
    {
        funValue = fun / maxFun;
        if (funValue != funBar.value)
        {
            ChangeFunValue();
            ColorChanger();
        }
    }

    private void ChangeFunValue()
    {
        // Moves a fixed share of the remaining gap each frame. At 60 fps that is 1.5/60 = 2.5%, so
        // the bar approaches the target gradually rather than snapping to it.
        funBar.value = Mathf.Lerp(funBar.value, funValue, timeOfFunChange * Time.deltaTime);
        funText.text = (funBar.value * maxFun).ToString("F0");
    }

    public bool DealDmg(int dmg)
    {
        fun -= dmg;
        // Returns true once fun reaches zero, with fun clamped there.
        if(fun <= 0) {
            fun = 0; 
            Debug.Log("Dead");
            return true;  }

        return false;
    }
    private void ColorChanger()
    {
        Color color = Color.Lerp(ZeroFunColor, FullFunColor, funValue);
        fill.color = color;
    }

    public void Heal(int heal)
    {
        fun += heal;
        if (fun >= maxFun) { fun = maxFun; Debug.Log("Fully Healed"); }
    }
}

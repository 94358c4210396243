/*
 * A scene-wide coin counter, reached through a static Instance that Awake sets and OnDestroy
 * clears. Each gain updates the total, picks which of three seed-level objects is active, and
 * rewrites the TextMeshPro label. Above 30 coins the second object is active, and above 60 the
 * third. When the level first moves up, the navigation state switches to Game_Transition, and the
 * seed objects swap one second later.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class CoinSystem : MonoBehaviour
{
    private static CoinSystem instance = null;

    public static CoinSystem Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private TextMeshProUGUI _coinText = null;
    private int _coins = 0;
    /// <summary>
    /// The highest level reached so far; the shown code only ever raises it, so each transition
    /// fires once.
    /// </summary>
    private int _actualLevel = 0;

    public int Coins
    {
        get { return _coins; }
    }

    [SerializeField]
    private List<GameObject> _seedLevels = new List<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    private void Start()
    {
        _coins = 0;
        CheckLevel();
        ChangeText();
    }

    private void Update()
    {
        // Releasing Space adds one coin.
        if (!Input.GetKeyUp(KeyCode.Space)) return;
        SumCoin(1);
    }

    public void SumCoin(int coin = 1)
    {
        _coins += coin;
        // This call is not awaited. With 31 coins after a gain, the label updates at once and the
        // seed swap follows a second later.
        CheckLevel();

        ChangeText();
    }

    private void ChangeText()
    {
        if (!_coinText) return;

        _coinText.text = _coins.ToString();
    }

    private async void CheckLevel()
    {
        if (_coins > 60)
        {
            if (_actualLevel == 1)
            {
                _actualLevel = 2;
                if (NavigationStateMachine.Instance)
                { States.SetState(States.Index.Game_Transition); }

                // After the delay this object may already be destroyed with its scene.
                await Task.Delay(1000);
                if (!this) return;
            }

            // _seedLevels needs at least three entries.
            _seedLevels[0].SetActive(false);
            _seedLevels[1].SetActive(false);
            _seedLevels[2].SetActive(true);
        }
        else if (_coins > 30)
        {
            if (_actualLevel == 0)
            {
                _actualLevel = 1;
                if (NavigationStateMachine.Instance)
                { States.SetState(States.Index.Game_Transition); }

                await Task.Delay(1000);
                if (!this) return;
            }

            _seedLevels[0].SetActive(false);
            _seedLevels[1].SetActive(true);
            _seedLevels[2].SetActive(false);
        }
        else
        {
            _seedLevels[0].SetActive(true);
            _seedLevels[1].SetActive(false);
            _seedLevels[2].SetActive(false);
        }
    }
}

/*
 * Runs a physics-driven character that bounces upward off enemies, boxes, ducks and bombs it lands
 * on, and dies on a bomb unless enlarged. Awake registers the static instance, caches components,
 * sets a launch velocity and deactivates the object; Revive later restores position, physics and
 * the alive flag. OnTriggerEnter handles every contact, and OnTriggerStay handles the same cases
 * again only while a dash is active; both share the pooled effect arrays, the dash flag, the dash
 * cooldown and the mini-combo clock. Opening a box starts GetPowerup, which starts or extends one
 * timed coroutine, and TurnOffPwr zeroes every countdown so those loops end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several instances the last one to wake is the one other scripts reach.
    /// </summary>
    public static Character _character;

    private Rigidbody _rigidbody;
    private Animator _anim;
    private Transform _transform;

    /// <summary>
    /// energy scales every vertical launch: Awake and Revive use energy * 16, most bounces energy *
    /// 11.5 and a duck bounce energy * 14.5; with energy 2 that is 32, 23 and 29.
    /// </summary>
    [Header("Variables")]
    public float energy;
    /// <summary>
    /// Base uniform scale; Update stretches around it and Grow doubles it for a while.
    /// </summary>
    public float scaleFactor;
    /// <summary>
    /// SprintDown sets the downward speed to exactly this value.
    /// </summary>
    public float maxFallSpeed;
    /// <summary>
    /// While false, Update skips the squash-and-stretch and SprintDown ignores input.
    /// </summary>
    public bool alive;
    /// <summary>
    /// Set only by SprintDown and cleared by every hit; OnTriggerStay does nothing while it is
    /// false.
    /// </summary>
    private bool dash;

    [Header("References")]
    public GameObject _model;

    /// <summary>
    /// Each pool is a ring: a hit deactivates the current element, moves it, reactivates it so its
    /// effect restarts, then advances the index and wraps to 0. An empty array throws on the first
    /// hit that uses it.
    /// </summary>
    [Header("Pool")]
    public GameObject[] _particles;
    public int currentParticles = 0;
    public GameObject[] _boxParticles;
    public int currentBoxPaticle = 0;
    public GameObject[] bombParticles;
    public int currentBombFx = 0;
    public GameObject[] miniCombos;
    private int currentMiniCom = 0;

    /// <summary>
    /// Time of the previous hit; a new hit less than 0.22 s later counts as a mini-combo, e.g. hits
    /// at 5.00 and 5.15 differ by 0.15.
    /// </summary>
    private float lastHit = 0.0f;

    [Header("Powerups")]
    public int lastPowerup = -1;
    public bool superPower = false;
    public bool gigante = false;
    public bool fatGuys = false;
    public GameObject superPowerFx;
    public GameObject duck;
    public GameObject avisoPowerup;
    public Text powerupTxt;

    /// <summary>
    /// Remaining seconds of each timed powerup. Each coroutine subtracts 0.1 every 0.1 s and ends
    /// when its value reaches 0; GetPowerup adds 14 to a positive value instead of starting a
    /// second coroutine.
    /// </summary>
    private float coinsPwr = 0;
    private float scorePwr = 0;
    private float bigMomboPwr = 0;
    private float duckPwr = 0;
    private float fatAnimPwr = 0;

    /// <summary>
    /// Set by any bomb contact, including one absorbed while gigante; Revive reads it to reset the
    /// rotation.
    /// </summary>
    private bool bombDeath = false;
    /// <summary>
    /// SprintDown refuses to dash until Time.time passes this; each hit sets it 0.1 s ahead.
    /// </summary>
    private float dashTimer = 0.0f;

    // Use this for initialization
    void Awake()
    {
        _character = this;

        _rigidbody = GetComponent<Rigidbody>();
        _anim = GetComponentInChildren<Animator>();
        _transform = GetComponent<Transform>();

        // Same launch as Revive: straight up at energy * 16.
        _rigidbody.velocity = new Vector3(0, energy * 16, 0);
        // After setup the object deactivates itself, so Update and trigger callbacks stop until it
        // is activated again.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!alive)
            return;

        // Target scale narrows x by |vy|/280 and stretches y by |vy|/150; with scaleFactor 1 and
        // vy -30 the target is (0.893, 1.2, 1). Lerp with deltaTime * 10 eases toward it instead
        // of snapping.
        _transform.localScale = Vector3.Lerp(_transform.localScale, new Vector3(scaleFactor - Mathf.Abs(_rigidbody.velocity.y / 280), scaleFactor + Mathf.Abs(_rigidbody.velocity.y / 150), scaleFactor), Time.deltaTime * 10);
    }

    /// <summary>
    /// Keeps the manager's doubleScore flag and indicator on while scorePwr stays positive: 14 s at
    /// first, 14 s more per extension from GetPowerup.
    /// </summary>
    IEnumerator DoubleScore()
    {
        InGameSceneManager._inGameSceneManager.doubleScore = true;
        InGameSceneManager._inGameSceneManager.doubleScoreObj.SetActive(true);

        scorePwr = 14.0f;
        while (scorePwr > 0.0f)
        {
            scorePwr = scorePwr - 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        InGameSceneManager._inGameSceneManager.doubleScore = false;
        InGameSceneManager._inGameSceneManager.doubleScoreObj.SetActive(false);
    }

    IEnumerator DoubleCoins()
    {
        InGameSceneManager._inGameSceneManager.doubleCoins = true;
        InGameSceneManager._inGameSceneManager.doubleCoinsObj.SetActive(true);
        InGameSceneManager._inGameSceneManager.p = 3;

        // Starts with 10 s, though each extension adds 14 s.
        coinsPwr = 10.0f;
        while (coinsPwr > 0.0f)
        {
            coinsPwr = coinsPwr - 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        InGameSceneManager._inGameSceneManager.doubleCoins = false;
        InGameSceneManager._inGameSceneManager.doubleCoinsObj.SetActive(false);
    }

    /// <summary>
    /// Keeps fatGuys true for the life of the countdown, 14 s plus extensions.
    /// </summary>
    IEnumerator GetFatGuys()
    {
        fatGuys = true;

        fatAnimPwr = 14.0f;
        while (fatAnimPwr > 0.0f)
        {
            fatAnimPwr = fatAnimPwr - 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        fatGuys = false;
    }

    /// <summary>
    /// Doubles scaleFactor, and Update eases the body to the larger size; absorbing bombs depends
    /// on gigante.
    /// </summary>
    IEnumerator Grow()
    {
        // Restored after the countdown, so any change made to scaleFactor elsewhere during Grow is
        // overwritten.
        float initialScale = scaleFactor;
        gigante = true;
        scaleFactor = scaleFactor * 2.0f;

        bigMomboPwr = 14.0f;
        while(bigMomboPwr > 0.0f)
        {
            bigMomboPwr = bigMomboPwr - 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        scaleFactor = initialScale;
        // gigante stays true 0.3 s after shrinking, so bombs are still absorbed while the scale
        // eases back down; a Grow started in that time keeps it.
        yield return new WaitForSeconds(0.3f);
        if (bigMomboPwr <= 0.0f)
            gigante = false;
    }

    /// <summary>
    /// Lifts the body to a hover for 3 s with gravity off, then drops it with a small upward push.
    /// While superPower is true, SprintDown is ignored and undashed contacts with enemies or bombs
    /// are skipped.
    /// </summary>
    IEnumerator SuperPower()
    {
        superPower = true;
        dash = false;

        // Stops the manager's coroutine held in we before switching weather with SetWeather(2);
        // the manager's currentWeather is restored at the end.
        InGameSceneManager._inGameSceneManager.StopCoroutine(InGameSceneManager._inGameSceneManager.we);
        _rigidbody.useGravity = false;
        _rigidbody.velocity = new Vector3(0, 0, 0);

        _anim.Play("JetPack");

        // The target y is 5 but the loop exits above 4; Lerp only approaches its target, so a
        // threshold equal to it could keep the loop running for a long time.
        Vector3 v3 = new Vector3(_transform.position.x, 5, _transform.position.z);
        while(_transform.position.y < 4)
        {
            _transform.position = Vector3.Lerp(_transform.position, v3, Time.deltaTime * 5);
            yield return null;
        }
        superPowerFx.SetActive(true);
        InGameSceneManager._inGameSceneManager.SetWeather(2);

        // Velocity is zero and gravity is off, so the body holds its height during this wait.
        yield return new WaitForSeconds(3.0f);

        _rigidbody.useGravity = true;
        _anim.Play("Empty");
       
        superPower = false;

        superPowerFx.SetActive(false);
        InGameSceneManager._inGameSceneManager.SetWeather(InGameSceneManager._inGameSceneManager.currentWeather);

        if (!dash)
        {
            _rigidbody.velocity += new Vector3(0, 15.0f, 0);
        }
    }

    /// <summary>
    /// Ignored while in superpower, dead, or during the 0.1 s after a hit. The Vector2 converts to
    /// a Vector3 with z = 0, so only downward motion remains.
    /// </summary>
    public void SprintDown()
    {
        if (superPower || !alive)
            return;

        if (dashTimer > Time.time)
            return;

        dash = true;

        _rigidbody.velocity = new Vector2(0, -maxFallSpeed);
    }

    public void Dash()
    {
        SprintDown();
    }

    /// <summary>
    /// Ends every powerup countdown, turns off the collider so no further triggers arrive, and
    /// flings the body with random spin. Integer Random.Range excludes its maximum, so x is -3 to 2
    /// and y 30 to 33.
    /// </summary>
    public void Death()
    {
        TurnOffPwr();

        alive = false;
        avisoPowerup.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;
        _rigidbody.useGravity = false;
        _rigidbody.velocity = new Vector3(Random.Range(-3, 3), Random.Range(30, 34), -50);
        _rigidbody.angularVelocity = new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), Random.Range(-120, 120));
        // Replaces the squash-and-stretch scale with a uniform one.
        _transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);

        duck.GetComponent<Duck>().cd = -1;

        InGameSceneManager._inGameSceneManager.MomboDeath();
    }

    /// <summary>
    /// Rolls 0 to 5, waiting one frame per reroll while the roll repeats lastPowerup. 0 is
    /// superpower, 1 grow, 2 duck, 3 double score, 4 double coins, anything else fat guys.
    /// </summary>
    public IEnumerator GetPowerup()
    {
        SoundManager._soundManager.GetPowerUp();

        int r = Random.Range(0, 6);
        yield return null;

        while (r == lastPowerup)
        {
            r = Random.Range(0, 6);
            yield return null;
        }
 
        if (r == 0)
        {
            powerupTxt.text = LocalizationManager.Localize("[PWP_INGAME_SP]");
            StartCoroutine(SuperPower());
        }
        else if (r == 1)
        {
            powerupTxt.text = LocalizationManager.Localize("[PWP_INGAME_BIG]");

            // A second Grow would run its own loop on the same countdown, so the two would drain
            // it twice as fast; extending keeps one loop.
            if (bigMomboPwr > 0.0f)
            {
                bigMomboPwr = bigMomboPwr + 14.0f;
            }
            else
            {
                StartCoroutine(Grow());
            }
        }
        else if (r == 2)
        {
            powerupTxt.text = LocalizationManager.Localize("[PWP_INGAME_DUCK]");
            duck.GetComponent<Duck>().SetPosition();
        }
        else if (r == 3)
        {
            powerupTxt.text = LocalizationManager.Localize("[PWP_INGAME_2XS]");

            if (scorePwr > 0.0f)
            {
                scorePwr = scorePwr + 14.0f;
            }
            else
            {
                StartCoroutine(DoubleScore());
            }
        }
        else if (r == 4)
        {
            powerupTxt.text = LocalizationManager.Localize("[PWP_INGAME_2XC]");

            if (coinsPwr > 0.0f)
            {
                coinsPwr = coinsPwr + 14.0f;
            }
            else
            {
                StartCoroutine(DoubleCoins());
            }
        }
        else 
        {
            powerupTxt.text = LocalizationManager.Localize("[PWP_INGAME_GUYS]");

            if (fatAnimPwr > 0.0f)
            {
                fatAnimPwr = fatAnimPwr + 14.0f;
            }
            else
            {
                StartCoroutine(GetFatGuys());
            }
        }

        // Shown after the label text is set, so the notice matches this roll.
        avisoPowerup.SetActive(true);

        lastPowerup = r;
    }

    /// <summary>
    /// Handles contacts that were already overlapping when a dash began, which OnTriggerEnter does
    /// not report again. It acts only while dashing, with the same enemy, box, duck and bomb cases
    /// as OnTriggerEnter but no manager case.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (!dash)
            return;

        if(other.GetComponent<BaseEnemy>() != null)
        {
            // Rising contacts are ignored; only a body moving down or at rest hits.
            if (_rigidbody.velocity.y > 0)
                return;

            if (!dash && superPower)
                return;

            other.GetComponent<BaseEnemy>().Kick();

            _particles[currentParticles].SetActive(false);
            _particles[currentParticles].transform.position = other.transform.position;
            // Layer 0 at normalized time 0 restarts the spin even if it is already playing.
            _anim.Play("Rotation", 0, 0);
            // Bounce of energy * 11.5, e.g. 23 with energy 2.
            _rigidbody.velocity = new Vector3(0, (energy * 12.0f) - (energy / 2.0f), 0);
            _particles[currentParticles].SetActive(true);

            currentParticles++;

            if (currentParticles >= _particles.Length)
                currentParticles = 0;

            InGameSceneManager._inGameSceneManager.SetHit();
            dash = false;
            // Blocks SprintDown for 0.1 s so the bounce is not cancelled by an immediate dash.
            dashTimer = Time.time + 0.1f;

            // Activates the next mini-combo object and reports to the manager when this hit is
            // within 0.22 s of the previous one.
            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
        else if (other.GetComponent<SecretBox>() != null)
        {
            if (_rigidbody.velocity.y > 0)
                return;

            other.GetComponent<SecretBox>().Open();

            _boxParticles[currentBoxPaticle].SetActive(false);
            _boxParticles[currentBoxPaticle].transform.position = other.transform.position;
            _rigidbody.velocity = new Vector3(0, (energy * 12.0f) - (energy / 2.0f), 0);
            _boxParticles[currentBoxPaticle].SetActive(true);
            _anim.Play("Rotation", 0, 0);

            currentBoxPaticle++;

            if (currentBoxPaticle >= _boxParticles.Length)
                currentBoxPaticle = 0;

            InGameSceneManager._inGameSceneManager.SetHit();

            dash = false;
            dashTimer = Time.time + 0.1f;
            // A box also rolls a powerup, besides the shared bounce.
            StartCoroutine(GetPowerup());
            SoundManager._soundManager.Hit();

            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
        else if (other.GetComponent<Duck>() != null)
        {
            if (_rigidbody.velocity.y > 0)
                return;

            other.GetComponent<Duck>().Kick();

            _particles[currentParticles].SetActive(false);
            _particles[currentParticles].transform.position = other.transform.position;
            _anim.Play("Rotation", 0, 0);
            // A duck gives a higher bounce, energy * 14.5.
            _rigidbody.velocity = new Vector3(0, (energy * 15.0f) - (energy / 2.0f), 0);
            _particles[currentParticles].SetActive(true);

            currentParticles++;

            if (currentParticles >= _particles.Length)
                currentParticles = 0;

            InGameSceneManager._inGameSceneManager.SetHit();
            
            dash = false;
            dashTimer = Time.time + 0.1f;
            SoundManager._soundManager.Hit();

            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
        else if (other.GetComponent<Bomb>() != null)
        {
            if (_rigidbody.velocity.y > 0)
                return; 
            
            // A normal-size body dies, unless in superpower without a dash; an enlarged one
            // bounces instead.
            if (!gigante)
            {
                if (!dash && superPower)
                    return;

                SoundManager._soundManager.Loose();
                // The bomb is still removed, shown, counted and can add a combo after Death.
                Death();
            }
			else 
			{
				_anim.Play("Rotation", 0, 0);
                InGameSceneManager._inGameSceneManager.SetHit();
				_rigidbody.velocity = new Vector3(0, (energy * 12.0f) - (energy / 2.0f), 0);
			}

			// Every bomb that reaches this point, absorbed or fatal, is hidden, shown exploding
			// and counted.
			other.gameObject.SetActive(false);

            bombParticles[currentBombFx].SetActive(false);
            bombParticles[currentBombFx].transform.position = other.transform.position;
            bombParticles[currentBombFx].SetActive(true);

            currentBombFx++;

            if (currentBombFx >= bombParticles.Length)
                currentBombFx = 0;

            bombDeath = true;
            dash = false;
            dashTimer = Time.time + 0.1f;
            God._god.bombsExploded++;
            SoundManager._soundManager.Bomb();

            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
    }

    /// <summary>
    /// Unlike OnTriggerStay, this runs without a dash, so landing on something while falling also
    /// hits it. Enemies and bombs are skipped in superpower without a dash; boxes and ducks are
    /// not.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<BaseEnemy>() != null)
        {    
            if (_rigidbody.velocity.y > 0)
                return;

            if (!dash && superPower)
                return;

            other.GetComponent<BaseEnemy>().Kick();

            _particles[currentParticles].SetActive(false);
            _particles[currentParticles].transform.position = other.transform.position;
            _anim.Play("Rotation", 0, 0);
            _rigidbody.velocity = new Vector3(0, (energy * 12.0f) - (energy / 2.0f), 0);
            _particles[currentParticles].SetActive(true);

            currentParticles++;

            if (currentParticles >= _particles.Length)
                currentParticles = 0;

            InGameSceneManager._inGameSceneManager.SetHit();
            dash = false;
            dashTimer = Time.time + 0.1f;

            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
        else if (other.GetComponent<SecretBox>() != null)
        {
            if (_rigidbody.velocity.y > 0)
                return;

            other.GetComponent<SecretBox>().Open();

            _boxParticles[currentBoxPaticle].SetActive(false);
            _boxParticles[currentBoxPaticle].transform.position = other.transform.position;
            _rigidbody.velocity = new Vector3(0, (energy * 12.0f) - (energy / 2.0f), 0);
            _boxParticles[currentBoxPaticle].SetActive(true);
            _anim.Play("Rotation", 0, 0);

            currentBoxPaticle++;

            if (currentBoxPaticle >= _boxParticles.Length)
                currentBoxPaticle = 0;

            InGameSceneManager._inGameSceneManager.SetHit();

            dash = false;
            dashTimer = Time.time + 0.1f;
            StartCoroutine(GetPowerup());
            SoundManager._soundManager.Hit();

            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
        else if (other.GetComponent<Duck>() != null)
        {
            if (_rigidbody.velocity.y > 0)
                return;

            other.GetComponent<Duck>().Kick();

            _particles[currentParticles].SetActive(false);
            _particles[currentParticles].transform.position = other.transform.position;
            _anim.Play("Rotation", 0, 0);
            _rigidbody.velocity = new Vector3(0, (energy * 15.0f) - (energy / 2.0f), 0);
            _particles[currentParticles].SetActive(true);

            currentParticles++;

            if (currentParticles >= _particles.Length)
                currentParticles = 0;

            InGameSceneManager._inGameSceneManager.SetHit();
            dash = false;
            dashTimer = Time.time + 0.1f;
            SoundManager._soundManager.Hit();

            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
        else if (other.GetComponent<Bomb>() != null)
        {
            if (_rigidbody.velocity.y > 0)
                return;

            if (!gigante)
            {
                if (!dash && superPower)
                    return;

                // Death runs before the lose sound here, the opposite order from OnTriggerStay.
                Death();
                SoundManager._soundManager.Loose();
            }
            else
            {
                _anim.Play("Rotation", 0, 0);
                InGameSceneManager._inGameSceneManager.SetHit();
                _rigidbody.velocity = new Vector3(0, (energy * 12.0f) - (energy / 2.0f), 0);
            }

            other.gameObject.SetActive(false);

            bombParticles[currentBombFx].SetActive(false);
            bombParticles[currentBombFx].transform.position = other.transform.position;
            bombParticles[currentBombFx].SetActive(true);

            currentBombFx++;

            if (currentBombFx >= bombParticles.Length)
                currentBombFx = 0;

            bombDeath = true;
            dash = false;
            dashTimer = Time.time + 0.1f;
            God._god.bombsExploded++;
            SoundManager._soundManager.Bomb();

            if (Time.time - lastHit < 0.22f)
            {
                miniCombos[currentMiniCom].SetActive(true);
                currentMiniCom++;
                InGameSceneManager._inGameSceneManager.SetMiniComboHit();

                if (currentMiniCom >= miniCombos.Length)
                    currentMiniCom = 0;
            }

            lastHit = Time.time;
        }
        else if (other.GetComponent<InGameSceneManager>() != null)
        {
            TurnOffPwr();

            alive = false;
            GetComponent<BoxCollider>().enabled = false;
            _rigidbody.useGravity = false;
            _rigidbody.velocity = new Vector3(0, 0, 0);
            avisoPowerup.SetActive(false);
            _rigidbody.angularVelocity = new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), Random.Range(-120, 120));
            _transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);

            InGameSceneManager._inGameSceneManager.MomboDeath();
            SoundManager._soundManager.Loose();

            duck.GetComponent<Duck>().cd = -1;
        }
    }

    /// <summary>
    /// Restores physics and launches the body from (0, -28, 6) with the same velocity as Awake. It
    /// neither activates the object nor touches powerup state.
    /// </summary>
    public void Revive()
    {
        dash = false;
        if (bombDeath)
        {
            // Only a bomb contact resets the rotation to 30 degrees around y.
            _rigidbody.rotation = Quaternion.Euler(0, 30, 0);
        }
        _rigidbody.angularVelocity = new Vector3(0, 0, 0);
        _transform.position = new Vector3(0, -28, 6);        
        _rigidbody.velocity = new Vector3(0, energy * 16, 0);
        _rigidbody.useGravity = true;
        GetComponent<BoxCollider>().enabled = true;

        alive = true;
    }

    /// <summary>
    /// Zeroing the countdowns makes each powerup loop end after its current 0.1 s wait, which then
    /// clears its flags; Grow clears gigante 0.3 s later.
    /// </summary>
    private void TurnOffPwr()
    {
        bigMomboPwr = 0;
        coinsPwr = 0;
        scorePwr = 0;
        fatAnimPwr = 0;
    }
}

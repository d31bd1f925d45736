/*
 * Shows a promotional icon on this object's mesh and opens a link when the object is clicked.
 * Awake picks one of ten remote folders. The first Start or OnEnable then starts two coroutines
 * that download a link text and an icon texture, while the mesh shows defaultIcon. Each finished
 * download calls SetSuccess, which marks success only once both values have arrived, and Update
 * then swaps in the downloaded icon. A click opens the downloaded link, or the fixed default
 * address when either download is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

namespace ObveZa.More.Icon
{
  public class Manager : UnityEngine.MonoBehaviour
  {
    public const string Default = "http://more.example/";
    public string Url;
    public string Icon;
    public Texture defaultIcon;
    public string url;   // URL
    public Texture icon; // 参考画像
    public Material material;
    /// <summary>
    /// Moves from Init to Connect, then to Success or Failure, and to Complete once the icon is on
    /// the mesh. A Failure from either download stays, because SetSuccess then never sees both
    /// values set.
    /// </summary>
    public Mode mode = Mode.Init;
    public bool isInit = false;
    public string defaultUrl = Default;
    public enum Mode
    {
      Init,
      Connect,
      Success,
      Failure,
      Complete
    };

    public void InitUrl()
    {
      // Integer Random.Range excludes the upper bound, so ID is 1 to 10; for example, 4 selects
      // the Icon_4 folder for both addresses.
      int ID = UnityEngine.Random.Range(1, 11);
      Url = "http://img.example/MORE_APP_ID/315_JewelPop/Icon/Icon_" + ID + "/url.txt";
      Icon = "http://img.example/MORE_APP_ID/315_JewelPop/Icon/Icon_" + ID + "/icon.png";
    }

    void Awake()
    {
      InitUrl();
    }

    void Start()
    {
      Init();
    }

    void OnEnable()
    {
      Init();
    }

    void Update()
    {
      InitSetIconTexture();
    }

    void OnClick()
    {
      OpenMore();
    }

    void Init()
    {
      // OnEnable and Start both call this on first activation. The flag limits the downloads to a
      // single start, while the default texture is still reset every time.
      if (!isInit)
      {
        isInit = true;
        GetMore();
        mode = Mode.Connect;
      }

      MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
      if (meshRenderer != null && meshRenderer.material != null)
      {
        meshRenderer.material.mainTexture = defaultIcon;
      }
    }

    void InitSetIconTexture()
    {
      if (isInit)
      {
        // Once both downloads are in, the icon is written every frame, and Complete keeps this
        // branch active.
        if (mode == Mode.Success || mode == Mode.Complete)
        {
          MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
          if (meshRenderer != null && meshRenderer.material != null)
          {
            meshRenderer.material.mainTexture = icon;
          }
          mode = Mode.Complete;
        }
      }
    }

    public void SetSuccess()
    {
      // Runs after each download, and only the second one to finish sees both values set.
      if (icon != null && !string.IsNullOrEmpty(url))
      {
        mode = Mode.Success;
      }
    }

    public void OpenUrl(string url)
    {
      if (string.IsNullOrEmpty(url))
      {
        Debug.Log("urlが設定されていません。");
        return;
      }

      Application.OpenURL(url);
    }

    public void OpenMore()
    {
      OpenMore(Default);
    }

    public void OpenMore(string url)
    {
      if (string.IsNullOrEmpty(url))
      {
        Debug.Log("urlが設定されていません。");
        return;
      }

      // Falls back to the given address until both downloads have succeeded, even if the link
      // alone has arrived.
      if (string.IsNullOrEmpty(this.url) || icon == null)
      {
        Application.OpenURL(url);
      }
      else
      {
        Application.OpenURL(this.url);
      }
    }

    /**
     * More.Urlと、More.Iconの設定を元にURL、アイコンを取得する
     */
    public void GetMore(string url, Action<string> SetUrl, string icon, Action<Texture> SetIcon)
    {
      GetUrl(url, SetUrl);
      GetIcon(icon, SetIcon);
    }

    public void GetMore(Action<string> SetUrl, Action<Texture> SetIcon)
    {
      GetMore(Url, SetUrl, Icon, SetIcon);
    }

    public void GetMore(string url, string icon)
    {
      GetMore(url, null, icon, null);
    }

    public void GetMore()
    {
      GetMore(Url, null, Icon, null);
    }

    // More関連設定＆Icon取得
    public void GetUrl(string url, Action<string> SetUrl)
    {
      StartCoroutine(GetUrlThread(url, SetUrl));
    }

    public IEnumerator GetUrlThread(string url, Action<string> SetUrl)
    {
      if (string.IsNullOrEmpty(url))
      {
        mode = Mode.Failure;
        Debug.Log("urlが設定されていません。");
        yield break;
      }

      WWW w = new WWW(url);
      // Polls once per frame until the request is done. w is never null here, so the break is the
      // only exit.
      while (w != null)
      {
        if (w.isDone)
        {
          if (string.IsNullOrEmpty(w.error))
          {
            this.url = w.text;
            SetSuccess();
            if (SetUrl != null)
            {
              SetUrl(w.text);
            }
          }
          else
          {
            mode = Mode.Failure;
            Debug.Log("URLの取得に失敗しました。");
          }
          break;
        }
        yield return null;
      }
    }

    // More関連Icon取得
    public void GetIcon(string icon, Action<Texture> SetIcon)
    {
      StartCoroutine(GetIconThread(icon, SetIcon));
    }

    public IEnumerator GetIconThread(string icon, Action<Texture> SetIcon)
    {
      if (string.IsNullOrEmpty(icon))
      {
        mode = Mode.Failure;
        Debug.Log("iconが設定されていません。");
        yield break;
      }

      WWW w = new WWW(icon);
      while (w != null)
      {
        if (w.isDone)
        {
          if (string.IsNullOrEmpty(w.error))
          {
            this.icon = w.texture;
            SetSuccess();
            if (SetIcon != null)
            {
              SetIcon(w.texture);
            }
          }
          else
          {
            mode = Mode.Failure;
            Debug.Log("アイコンの取得に失敗しました。");
          }

          break;
        }
        yield return null;
      }
    }
  }
}

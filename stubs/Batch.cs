// Stand-in for the Batch SDK (push setup and promotional offers). The offers server is replaced
// by a file, BatchOffers.txt in persistentDataPath, holding the offers waiting for this install,
// one a line: its features, a '|', then its resources as NAME=quantity (e.g. "NO_ADS | GOLD=500").
// StartPlugin hands each to RedeemAutomaticOffer and removes it, as a redeemed offer is gone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Batch {

	public class Config {
		public string IOSAPIKey;
		public string AndroidAPIKey;
	}

	public class Feature {
		public string Reference;
	}

	public class Resource {
		public string Reference;
		public int Quantity;
	}

	public class Offer {
		public List<Feature> Features = new List<Feature>();
		public List<Resource> Resources = new List<Resource>();
	}

	public class CodeErrorInfo { }

	public class PushModule {
		public string GCMSenderID;
		public void Setup() { }
	}

	public class UnlockModule {
		public event Action<Offer> RedeemAutomaticOffer;
		internal void Redeem(Offer offer) => RedeemAutomaticOffer?.Invoke(offer);
	}

	public class BatchPlugin : MonoBehaviour {
		public PushModule Push = new PushModule();
		public UnlockModule Unlock = new UnlockModule();

		public void StartPlugin(Config config) {
			string path = Path.Combine(Application.persistentDataPath, "BatchOffers.txt");
			if (!File.Exists(path)) return;
			string[] lines = File.ReadAllLines(path);
			File.Delete(path);
			foreach (string line in lines.Where(l => l.Trim().Length > 0)) {
				string[] parts = (line + "|").Split('|');
				Offer offer = new Offer();
				foreach (string f in parts[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					offer.Features.Add(new Feature { Reference = f });
				foreach (string r in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					offer.Resources.Add(new Resource { Reference = r.Split('=')[0], Quantity = int.Parse(r.Split('=')[1]) });
				Engine.Log("[batch] offer redeemed: " + line.Trim());
				Unlock.Redeem(offer);
			}
		}
	}
}

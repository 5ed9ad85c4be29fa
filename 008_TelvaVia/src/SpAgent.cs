using System;
using Microsoft.VisualBasic;
using Sp.Agent;
using Sp.Agent.Configuration;

/// <summary>
/// Classe d'accesseurs pour les informations relatives aux agents de développement.
/// </summary>
/// <remarks>
/// Classe accessor for information related to Development Agent.
/// </remarks>
internal class SpAgent
{
	#region Development Agent

	/// <summary>
	/// The product context is built once on first access and shared by all callers.
	/// </summary>
	private static Lazy<IProductContext> _lazyProductContext = new Lazy<IProductContext>(GenerateProductContext);

	public static IAgentContext AgentContext
	{
		get
		{
			return Configuration.AgentContext;
		}
	}

	public static IProductContext Product
	{
		get
		{
			return _lazyProductContext.Value;
		}
	}

	/// <summary>
	/// Cette fonction génère un contexte produit à partir du contexte agent.
	/// </summary>
	/// <remarks>
	/// This function generates a product context from the agent context.
	/// </remarks>
	public static IProductContext GenerateProductContext()
	{
		// Built from the agent context, so the agent context is always created first.
		return TheAgentContext.CreateTools4Bim_2015ProductContext();
	}

	private static IAgentContext TheAgentContext
	{
		get
		{
			return Configuration.AgentContext;
		}
	}

	/// <summary>
	/// Classe d'accesseurs pour les informations de configuration utilisées avec les agents de développement.
	/// </summary>
	/// <remarks>
	/// Classe accessor for configuration information used with Development Agent.
	/// </remarks>
	public class Configuration
	{
		/// <summary>
		/// The agent context is created lazily and only once, on the first read of AgentContext.
		/// </summary>
		private static readonly Lazy<IAgentContext> _lazyAgentContext = new Lazy<IAgentContext>(GenerateAgentContext);

		/// <summary>
		/// Cette fonction génère un contexte agent.
		/// </summary>
		public static IAgentContext GenerateAgentContext()
		{
			return global::Sp.Agent.Configuration.AgentContext.For("YOUR_PERMUTATION_ID");
		}

		public static IAgentContext AgentContext
		{
			get
			{
				return _lazyAgentContext.Value;
			}
		}
	}
	#endregion
}

internal static class SpAgentTools4Bim_2015Extensions
{
	/// <summary>
	/// Cette fonction génère un contexte produit en utilisant le contexte agent donné.
	/// </summary>
	public static IProductContext CreateTools4Bim_2015ProductContext(this IAgentContext That)
	{
		// The product name and version string must match what the licensing agent is configured
		// with.
		return That.ProductContextFor("TOOLS 4 BIM", "2021");
	}
}

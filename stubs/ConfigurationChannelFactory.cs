// Stand-in: Mono's System.ServiceModel has no ConfigurationChannelFactory<TChannel>. This small
// replacement, compiled into RemoteCompilerClientUtil, takes its place (warning CS0436) for the one
// use Connections.GetClient makes of it: a channel factory for a named client endpoint of a
// configuration that is not the program's own.
using System.Configuration;
using System.Linq;
using System.ServiceModel.Channels;

namespace System.ServiceModel.Configuration
{
    public class ConfigurationChannelFactory<TChannel> : ChannelFactory<TChannel>
    {
        /// <summary>
        /// Builds the binding and address of the client endpoint endpointConfigurationName of
        /// configuration; remoteAddress, when given, replaces the configured address.
        /// </summary>
        public ConfigurationChannelFactory(string endpointConfigurationName, System.Configuration.Configuration configuration, EndpointAddress remoteAddress)
            : this(Endpoint(endpointConfigurationName, configuration), configuration, remoteAddress)
        {
        }

        private ConfigurationChannelFactory(ChannelEndpointElement endpoint, System.Configuration.Configuration configuration, EndpointAddress remoteAddress)
            : base(CreateBinding(endpoint, configuration), remoteAddress ?? new EndpointAddress(endpoint.Address))
        {
        }

        private static ChannelEndpointElement Endpoint(string name, System.Configuration.Configuration configuration)
        {
            return ServiceModelSectionGroup.GetSectionGroup(configuration).Client.Endpoints.OfType<ChannelEndpointElement>().First(e => e.Name == name);
        }

        private static Binding CreateBinding(ChannelEndpointElement endpoint, System.Configuration.Configuration configuration)
        {
            BindingCollectionElement bindings = ServiceModelSectionGroup.GetSectionGroup(configuration).Bindings[endpoint.Binding];
            Binding binding = (Binding)Activator.CreateInstance(bindings.BindingType);
            IBindingConfigurationElement settings = bindings.ConfiguredBindings.FirstOrDefault(b => b.Name == endpoint.BindingConfiguration);
            settings?.ApplyConfiguration(binding);
            return binding;
        }
    }
}

using System.Web;

using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Collections.ObjectModel;

namespace APFWOutlookSrvc
{
   // There's just one ServiceBehavior, and it can be applied to
   // any ServiceHost instance, by way of the ServiceHostFactory
   // (for WAS deployment) or manually, for self-hosting.
   public class CommonServiceBehavior : IServiceBehavior
   {
      // AddBindingParameters - called before the channel dispatchers are built.  Not useful for
      // instance providers.
      public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
      {
      }

      // ApplyDispatchBehavior - called once the channel dispatchers are built; sets the instance
      // provider on every endpoint dispatcher of the service host.
      public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
      {
         // Replaces the instance provider on every endpoint so WCF asks CommonInstanceProvider for
         // service objects instead of using the default constructor.
         foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
         {
            ChannelDispatcher channelDispatcher = channelDispatcherBase as ChannelDispatcher;
            if (channelDispatcher != null)
            {
               foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints)
               {
                  // Each endpoint gets its own provider, so per-database caches are not shared
                  // between endpoints.
                  endpointDispatcher.DispatchRuntime.InstanceProvider = new CommonInstanceProvider(serviceDescription.ServiceType);
               }
            }
         }
      }

      // Validate - called near the end of the initialization.  Not useful for instance
      // providers at all.
      public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
      {
      }
   }
}

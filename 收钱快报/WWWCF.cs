/*
 * Sets up WCF communication over named pipes for both a client and a server. On the client side,
 * 创建连接通道 builds a duplex channel whose service callbacks are delivered to a supplied object, and
 * CreateChannel builds a plain channel whose operations accept unlimited object graphs. Both
 * client methods take their binding from 创建命名管道绑定. OpenServer builds its own binding with shorter
 * timeouts, hosts the service type at the url, and opens the host before returning it.
 */
using System;

using System.ServiceModel;
using System.ServiceModel.Description;

using System.ServiceModel.Channels;


// 此文件由客户端和服务端共同引用
// 使用wcf实现获取方法
// 命名管道wcf通信的底层封装
public class WWWCF
{
    public static T 创建连接通道<T>(string uri, object 回调对象)
    {



        NetNamedPipeBinding 绑定 = 创建命名管道绑定();
        // The callback object is wrapped so the service can call into it over the same channel, so
        // T needs a callback contract for the duplex factory to accept it.
        InstanceContext instanceContext = new InstanceContext(回调对象);
        EndpointAddress endpointAddress = new EndpointAddress(uri);
        DuplexChannelFactory<T> 工厂 = new DuplexChannelFactory<T>(instanceContext, 绑定, endpointAddress);                       
        return 工厂.CreateChannel();
    }


    private static NetNamedPipeBinding 创建命名管道绑定()
    {
        NetNamedPipeBinding 绑定 = new NetNamedPipeBinding();

        绑定.MaxBufferPoolSize = 1024 * 512;
        // Raising these limits lets large messages and arrays pass instead of being rejected at
        // their default quotas.
        绑定.MaxReceivedMessageSize = int.MaxValue;

        绑定.ReaderQuotas.MaxArrayLength = 6553600;
        绑定.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        绑定.ReaderQuotas.MaxBytesPerRead = 6553600;
        绑定.ReaderQuotas.MaxDepth = 6553600;
        绑定.ReaderQuotas.MaxNameTableCharCount = 6553600;

        // A client send may wait up to ten minutes, but connecting gives up after ten seconds.
        绑定.SendTimeout = new TimeSpan(0, 10, 00);       
        绑定.OpenTimeout = new TimeSpan(0, 0, 10);
       
        绑定.Security.Mode = NetNamedPipeSecurityMode.None;

        return 绑定;

    }
    
   
    
    /// <summary>
    /// 创建不带回调的命名管道通道
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="url"></param>
    /// <returns></returns>
    public static T CreateChannel<T>(string url)
    {
        NetNamedPipeBinding 绑定 = 创建命名管道绑定();
        ChannelFactory<T> 管道 = new ChannelFactory<T>(绑定, url);

        foreach (OperationDescription item in 管道.Endpoint.Contract.Operations)
        {
            DataContractSerializerOperationBehavior dataContractBehavior =
        item.Behaviors.Find<DataContractSerializerOperationBehavior>() as
        DataContractSerializerOperationBehavior;

            // Find returns null when an operation has no data-contract serializer behavior, and
            // those operations are left unchanged.
            if (dataContractBehavior != null)
            {
                dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
            }

        }

        return 管道.CreateChannel();
    }


    //https://msdn.microsoft.com/zh-cn/library/ms731758(v=vs.110).aspx
    public static ServiceHost OpenServer<T>(Type serviceType, string url)
    {

        NetNamedPipeBinding tcpbinding = new NetNamedPipeBinding();
        tcpbinding.MaxBufferPoolSize = 1024 * 512;
        tcpbinding.MaxReceivedMessageSize = int.MaxValue;

        tcpbinding.ReaderQuotas.MaxArrayLength = 6553600;
        tcpbinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        tcpbinding.ReaderQuotas.MaxBytesPerRead = 6553600;
        tcpbinding.ReaderQuotas.MaxDepth = 6553600;
        tcpbinding.ReaderQuotas.MaxNameTableCharCount = 6553600;

        // The server uses its own timeouts: three seconds to close or send, five to open, and no
        // limit on receive so idle sessions stay connected.
        tcpbinding.CloseTimeout = new TimeSpan(0, 0, 3);
        tcpbinding.OpenTimeout = new TimeSpan(0, 0, 5);
        tcpbinding.SendTimeout = new TimeSpan(0, 0, 3);
        tcpbinding.ReceiveTimeout = TimeSpan.MaxValue;

        tcpbinding.Security.Mode = NetNamedPipeSecurityMode.None;

       
        Uri httpUrl = new Uri(url);
        ServiceHost host = new ServiceHost(serviceType, httpUrl);


       
        ServiceMetadataBehavior metadataBehavior = new ServiceMetadataBehavior();
        host.Description.Behaviors.Add(metadataBehavior);

        // This raises the server's object-graph limit to the same maximum the client sets in
        // CreateChannel.
        host.Description.Behaviors.Find<ServiceBehaviorAttribute>().MaxItemsInObjectGraph = int.MaxValue;



        // An empty relative address places the endpoint at the base url itself, and sessions are
        // allowed without being required.
        host.AddServiceEndpoint(typeof(T),tcpbinding, "").Contract.SessionMode= SessionMode.Allowed;
        
        // The returned host is already listening, and the caller keeps it to close it later.
        host.Open();
        return host;
    }







}

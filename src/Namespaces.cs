// The game's own namespaces that files import but nothing is used from.
namespace tofu.common { }
namespace tofu.manage { }
namespace tofu.god.util { }
namespace tofu.god.room { }
namespace tofu.god.constant { }
namespace tofu.god.service.common { }
namespace tofu.god.helper.ban_ga { }

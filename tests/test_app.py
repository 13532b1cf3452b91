# Тесты по HTTP против запущенного приложения: "bash run.sh test" поднимает его на новой базе
import http.cookiejar
import os
import re
import urllib.parse
import urllib.request

BASE = os.environ.get("BASE_URL", "http://127.0.0.1:8080")
SAVE, DELETE, CANCEL = "Сохранить", "Удалить", "Отмена"
EMPTY = "Для успешного сохранения формы все поля должны быть заполнены!"
WRONG = "Неправильный логин или пароль!"


class Browser:
    """Хранит cookies между запросами и идёт по переадресациям, как браузер."""

    def __init__(self, login=None, password=None):
        jar = urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar())
        self.opener = urllib.request.build_opener(jar)
        if login:
            assert "<h2>Главная</h2>" in self.sign_in(login, password)

    def open(self, path, form=None):
        data = urllib.parse.urlencode(form).encode() if form is not None else None
        with self.opener.open(BASE + path, data) as response:
            self.url = response.url
            return response.read().decode()

    def sign_in(self, login, password):
        self.open("/Secure/Default")
        return self.open("/Secure/SecureStatus", {"loginStaff": login, "passwordStaff": password})

    def click(self, controller, button, key=0):
        return self.open(f"/{controller}/ClickButtonList", {f"{button}:{key}": ""})

    def submit(self, controller, action, button, **fields):
        return self.open(f"/{controller}/{action}Submit", dict(fields, selectedButton=button))

    def refused(self, path, form=None):
        self.open(path, form)
        return "/Secure/Default" in self.url


def row_id(page, *cells):
    match = re.search(r"<td>(\d+)</td>" + "".join(f"<td>{re.escape(c)}</td>" for c in cells), page)
    return match and match.group(1)


def add_company(b, name, address="ул. Ленина, 1"):
    return b.submit("Company", "Create", SAVE, NameCompany=name, AddressCompany=address)


def add_staff(b, name, company, status="Заключен"):
    return b.submit("Staff", "Create", SAVE, NameStaff=name, NameCompany=company, ContractStatus=status)


def add_account(b, staff, login, password, role):
    return b.submit("Passport", "Create", SAVE, NameStaff=staff, LoginStaff=login, PasswordStaff=password, RoleStaff=role)


def test_sign_in_seeds_default_account():
    b = Browser()
    assert 'name="loginStaff"' in b.open("/")
    assert "<h2>Главная</h2>" in b.sign_in("Default", "Default")
    # без учётных записей вход снова заводит Default, хотя его компания и сотрудник остались
    b.submit("Passport", "Delete", DELETE, Id=row_id(b.open("/Passport/Default"), "Default", "Default", "Администратор"))
    Browser("Default", "Default")


def test_wrong_password_and_unknown_login():
    assert WRONG in Browser().sign_in("Default", "Wrong")
    assert WRONG in Browser().sign_in("Nobody", "Default")


def test_sign_out():
    b = Browser("Default", "Default")
    assert 'name="loginStaff"' in b.open("/Secure/Default")
    assert b.refused("/Default/Default")


def test_pages_need_sign_in():
    for path in ("/Default/Default", "/Company/Default", "/Staff/Default", "/Passport/Default"):
        assert Browser().refused(path)


def test_companies():
    b = Browser("Default", "Default")
    assert row_id(b.open("/Company/Default"), "Default", "Default")
    assert 'name="AddressCompany"' in b.click("Company", "create")
    add_company(b, "Альфа", "Москва")
    page = add_company(b, "Бета", "Казань")
    alpha, beta = row_id(page, "Альфа", "Москва"), row_id(page, "Бета", "Казань")
    assert alpha and beta
    assert 'value="Москва"' in b.click("Company", "edit", alpha)
    page = b.submit("Company", "Edit", SAVE, Id=alpha, NameCompany="Альфа", AddressCompany="Тверь")
    assert row_id(page, "Альфа", "Тверь") == alpha
    assert row_id(b.submit("Company", "Edit", CANCEL, Id=alpha, NameCompany="Альфа", AddressCompany="Сочи"), "Альфа", "Тверь")
    assert "Бета" in b.click("Company", "delete", beta)
    assert "Бета" in b.submit("Company", "Delete", CANCEL, NameCompany="Бета")
    assert "Бета" not in b.submit("Company", "Delete", DELETE, NameCompany="Бета")


def test_company_with_empty_address_shows_error():
    b = Browser("Default", "Default")
    assert "<h2>Ошибка</h2>" in add_company(b, "Пустая", "")
    assert "Пустая" not in b.open("/Company/Default")


def test_staff():
    b = Browser("Default", "Default")
    add_company(b, "Гамма")
    assert "<option>Гамма</option>" in b.click("Staff", "create")
    add_staff(b, "Иванов", "Гамма")
    page = add_staff(b, "Петров", "Гамма", "Ещё не заключен")
    ivanov, petrov = row_id(page, "Иванов", "Гамма", "Заключен"), row_id(page, "Петров", "Гамма", "Ещё не заключен")
    assert ivanov and petrov
    assert '<option selected="selected">Гамма</option>' in b.click("Staff", "edit", petrov)
    page = b.submit("Staff", "Edit", SAVE, Id=petrov, NameStaff="Петров", NameCompany="Гамма", ContractStatus="Расторгнут")
    assert row_id(page, "Петров", "Гамма", "Расторгнут") == petrov
    assert "Иванов" in b.click("Staff", "delete", ivanov)
    page = b.submit("Staff", "Delete", DELETE, Id=ivanov)
    assert "Иванов" not in page and "Петров" in page


def test_staff_with_empty_name_shows_form_again():
    b = Browser("Default", "Default")
    page = add_staff(b, "", "Default")
    assert EMPTY in page and "<option selected=\"selected\">Default</option>" in page
    assert not row_id(b.open("/Staff/Default"), "", "Default")


def test_accounts():
    b = Browser("Default", "Default")
    add_company(b, "Дельта")
    add_staff(b, "Сидоров", "Дельта")
    add_staff(b, "Кузнецов", "Дельта")
    assert "<option>Сидоров</option>" in b.click("Passport", "create")
    add_account(b, "Сидоров", "sidorov", "pass1", "Сотрудник")
    page = add_account(b, "Кузнецов", "kuznetsov", "pass2", "Гость")
    sidorov = row_id(page, "Сидоров", "sidorov", "Сотрудник")
    Browser("sidorov", "pass1")
    Browser("kuznetsov", "pass2")
    assert "<option selected=\"selected\">Сотрудник</option>" in b.click("Passport", "edit", sidorov)
    b.submit("Passport", "Edit", SAVE, Id=sidorov, NameStaff="Сидоров", LoginStaff="sidorov", PasswordStaff="new", RoleStaff="Сотрудник")
    assert WRONG in Browser().sign_in("sidorov", "pass1")
    Browser("sidorov", "new")
    assert "sidorov" in b.click("Passport", "delete", sidorov)
    assert "sidorov" not in b.submit("Passport", "Delete", DELETE, Id=sidorov)
    assert WRONG in Browser().sign_in("sidorov", "new")


def test_account_with_empty_login_shows_form_again():
    b = Browser("Default", "Default")
    page = add_account(b, "Default", "", "secret", "Гость")
    assert EMPTY in page and "<option selected=\"selected\">Гость</option>" in page
    assert not row_id(b.open("/Passport/Default"), "Default", "", "Гость")


def test_access_by_role():
    admin = Browser("Default", "Default")
    add_company(admin, "Эпсилон")
    add_staff(admin, "Гостев", "Эпсилон")
    add_staff(admin, "Работников", "Эпсилон")
    add_account(admin, "Гостев", "guest", "guest", "Гость")
    add_account(admin, "Работников", "worker", "worker", "Сотрудник")

    guest = Browser("guest", "guest")
    assert "Эпсилон" in guest.open("/Company/Default") and "Гостев" in guest.open("/Staff/Default")
    for path, form in (("/Company/ClickButtonList", {"create:0": ""}), ("/Staff/ClickButtonList", {"create:0": ""}),
                       ("/Company/CreateSubmit", {"selectedButton": SAVE, "NameCompany": "Гостевая", "AddressCompany": "-"}),
                       ("/Passport/Default", None)):
        assert Browser("guest", "guest").refused(path, form)
    assert "Гостевая" not in admin.open("/Company/Default")

    worker = Browser("worker", "worker")
    assert row_id(add_company(worker, "Рабочая"), "Рабочая", "ул. Ленина, 1")
    assert row_id(add_staff(worker, "Новиков", "Рабочая"), "Новиков", "Рабочая", "Заключен")
    assert "guest" in worker.open("/Passport/Default")
    assert worker.refused("/Passport/ClickButtonList", {"create:0": ""})
    assert Browser("worker", "worker").refused("/Passport/CreateSubmit", {"selectedButton": SAVE, "NameStaff": "Новиков",
                                                                          "LoginStaff": "novikov", "PasswordStaff": "1", "RoleStaff": "Администратор"})
    assert "novikov" not in admin.open("/Passport/Default")

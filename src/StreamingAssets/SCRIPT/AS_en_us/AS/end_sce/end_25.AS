Ending 25
end()
